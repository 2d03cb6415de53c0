namespace GARRODEX.Net.Data {

    public enum NetMsgType:byte
    {
        Request,
        Respon,
        OnEvent
    }

}

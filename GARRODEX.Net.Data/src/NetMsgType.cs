/*
 * Wire tags 0, 1 and 2, written as EncodeMsg's first byte.
 */
namespace GARRODEX.Net.Data {

    public enum NetMsgType:byte
    {
        OperationRequestType,
        OperationResponseType,
        Event
    }

}

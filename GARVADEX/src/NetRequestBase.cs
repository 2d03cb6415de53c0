/*
 * Base for outgoing operations: it binds the operation code so responses reach Execute. It keeps
 * one OperationRequest that subclasses refill and send through the static NetManger.Peer, which
 * must already exist.
 */
using Common;
using GARRODEX.EventMechanism;
using GARRODEX.Net.Data;

public class NetRequestBase : DefaultEvent, IRequest
{
    protected OperationRequest operationRequest;
    public OperationCode OpCode;
    public NetRequestBase(OperationCode opCode)
    {
        OpCode = opCode;

        Bind(opCode);

        operationRequest = new OperationRequest((byte)OpCode);
    }

    protected void Send()
    {
        NetManger.Peer.Send(operationRequest);
    }

    public virtual void DefaultRequest()
    {

    }

    public virtual void OnOperationResponse(OperationResponse operationResponse)
    {

    }

}

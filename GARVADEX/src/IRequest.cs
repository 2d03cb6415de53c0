/*
 * Contract pairing a default request method with a handler for OperationResponse.
 */
using GARRODEX.Net.Data;

public interface IRequest
{
    void DefaultRequest();
    void OnOperationResponse(OperationResponse operationResponse);
}

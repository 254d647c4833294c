/*
 * Defines the layer that sends requests. The base HandleRequest does nothing, while
 * WebRequestHandler passes each request to GameClient to run as a web-request coroutine.
 */
using UnityEngine;
using UnityEngine.UI;

// 連線處理
// Handler實作通訊種類(http、webSocket)
// 此網路是以http為主

public class ClientRequestHandler
{
    public ClientRequestHandler()
    {

    }

    public virtual void HandleRequest(ClientRequest Req)
    {

    }

}

public class WebRequestHandler : ClientRequestHandler
{
    public WebRequestHandler()
        : base()
    {

    }

    public override void HandleRequest(ClientRequest Req)
    {
        GameClient.GetGameClient().CreateWebRequestCoroutine(Req);
    }
}

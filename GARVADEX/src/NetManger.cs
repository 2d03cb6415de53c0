/*
 * Keeps one persistent network manager: the first instance creates the TCP peer and registers the
 * handlers, and any later copy destroys itself. Each frame it services the peer and, while
 * connected, dispatches a heartbeat request once per second. Incoming events and responses are
 * re-dispatched under their enum codes to whichever handlers bound them.
 */
using Common;
using System;
using UnityEngine;
using GARRODEX.EventMechanism;
using GARRODEX.Net.Client;
using GARRODEX.Net.Data;

/// <summary>
/// Singleton that owns the TCP peer, services it every frame and forwards server events and
/// operation responses, keyed by their code.
/// </summary>
public class NetManger : MonoBehaviour, IClientPeerListener, IMsgDispatch
{
    /// <summary>
    /// Set by the first Awake. Peer is static too, so NetRequestBase.Send can reach it without an
    /// instance.
    /// </summary>
    public static NetManger Instance;


    public static ClientPeer Peer { get; private set; }

    private float timer;

    private Action<StatusCode> ConnectCallBack;

    private void Awake()
    {
        if (Instance == null)
        {
            Instance = this;
            Init();
            DontDestroyOnLoad(gameObject);
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
            return;
        }
    }

    public void OnEvent(EventData eventData)
    {
        // The raw code is cast to EventCode and the EventData is passed as the message, so a
        // handler such as TestEvent reads it as message[0].
        EventExpand.Dispatch(this, (EventCode)eventData.EventCode, eventData);
    }

    public void OnOperationResponse(OperationResponse operationResponse)
    {
        EventExpand.Dispatch(this, (OperationCode)operationResponse.OperationCode, operationResponse);
    }

    public void OnStatusChanged(StatusCode statusCode)
    {
        if (ConnectCallBack != null)
        {
            // The connect callback fires once, on the first Connect or Disconnect status, and
            // is then cleared.
            if(statusCode.Equals(StatusCode.Connect)||statusCode.Equals(StatusCode.Disconnect))
            {
                ConnectCallBack(statusCode);
                ConnectCallBack = null;
            }
        }

        if(statusCode.Equals(StatusCode.Connect))
        {
            Debug.Log(statusCode);
        }
        else
        {
            Debug.LogError(statusCode);
        }
    }

    private void Init()
    {
        Peer = new ClientPeer(this, ConnectionProtocol.Tcp);
        // Each handler's constructor binds its own codes for dispatch, which is why the instances
        // are not kept here.
        new HeartbeatRequest();
        new TestRequest();
        new TestEvent();
    }

    public void Conect(string ip, int port, Action<StatusCode> connectCallBack = null)
    {
        // A later call replaces any callback that is still waiting for its first Connect or
        // Disconnect status.
        ConnectCallBack = connectCallBack;
        Peer.Connect(ip, port);
    }

    public bool IsConnected => Peer != null && Peer.IsConnected;

    private void Update()
    {
        if (Peer != null)
        {
            Peer.Service();
            if (IsConnected)
            {
                timer += Time.deltaTime;
                // Subtracting 1 keeps the remainder. A timer at 0.98 plus a 0.05 frame gives 1.03,
                // which fires one heartbeat and leaves 0.03.
                if (timer >= 1)
                {
                    timer -= 1;
                    EventExpand.Dispatch(this, HeartbeatRequest_EC.Request);
                }
            }

        }
    }

    public void Disconnect()
    {
        if (Peer != null)
        {
            Peer.Disconnect();
        }
    }

    private void OnApplicationQuit()
    {
        Disconnect();
    }

}

/*
 * Keeps one TCP connection to a game server and exchanges messages framed as a 4-byte length
 * followed by that many bytes of UTF-8 JSON. Outgoing requests go through the public Send, which
 * hands each request to Pool and writes one length-prefixed frame. A background thread reassembles
 * incoming frames and passes each to RespPackageBuild. RespPackageBuild matches a reply to a
 * pending request by its header cmd, or queues it as a server notification. Connect, send and
 * receive errors are kept in a static field for getException. Closed tears everything down and
 * clears the singleton, so the next Instance access reconnects.
 */
using System;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Text;
using UnityEngine;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;


public class UnitySocket {
	
	IPEndPoint ipe;
	private TcpClient clientSocket;
    private Thread receiveThread;

    // 单例
    private static UnitySocket _instance;
    /// <summary>
    /// Receive-state flag: true while the thread waits for the 4-byte length, false while it waits
    /// for len body bytes.
    /// </summary>
    private bool isHead ;
	private int   len ;
    /// <summary>
    /// Last error from connect, send or receive. It is static, so it persists until Closed clears
    /// it.
    /// </summary>
    private static Exception SocketException = null;
    
	/// <summary>
	/// The first access builds the instance, which resolves the host and connects synchronously, so
	/// that first call blocks.
	/// </summary>
	public static UnitySocket Instance {
		get {
			if(null == _instance) {
                _instance = new UnitySocket();
			}
			return _instance;
		}
	}

	// 构造函数连接（私有构造，不允许外部访问）
	private UnitySocket() {
      UnityEngine.Debug.LogWarning("UnitySocket!!!");
      // The GAME_SERVER environment variable overrides the fixed fallback host; the port used
      // below is 9093.
      string host = Environment.GetEnvironmentVariable("GAME_SERVER") ?? "203.0.113.35";
      // This runs outside the try, so a resolution failure throws out of the constructor and out
      // of Instance.
      IPAddress[] ips = Dns.GetHostAddresses(host);

              if (ips[0].AddressFamily == AddressFamily.InterNetworkV6)
              {
                  Debug.Log("Connect InterNetworkV6");
                  clientSocket = new TcpClient(AddressFamily.InterNetworkV6);
              }
              else
              {
                  Debug.Log("Connect InterNetwork");
                  clientSocket = new TcpClient(AddressFamily.InterNetwork);
              }

      clientSocket = new TcpClient();
      // Timeouts are in milliseconds (5 s); both buffers are 10240 bytes.
      clientSocket.SendTimeout = 5000;
      clientSocket.ReceiveTimeout = 5000;
      
      clientSocket.SendBufferSize = 1024 * 10;
      clientSocket.ReceiveBufferSize = 1024 * 10;
      // A failed connect is stored rather than thrown, so the instance still exists and the
      // receive thread still starts.
      try
        {
            clientSocket.Connect(host, int.Parse("9093"));
        }
        catch (Exception e   )
        {
            SocketException = e;
            Debug.LogError("UnitySocket : Error :" + e);
        }

      // Set before the thread starts, so the first bytes read are taken as a length prefix.
      isHead = true;
      receiveThread = new Thread(ReceiveSocket);
      receiveThread.IsBackground = true;
      receiveThread.Start();
	}

	private void ConnectCallback(IAsyncResult ar) {
		// 取得由异步操作传递的套接字
        Socket client = (Socket)ar.AsyncState;

        // 完成连接的建立
        client.EndConnect(ar);

        Debug.Log("Socket connected to" +
            client.RemoteEndPoint.ToString());
	}

    /// <summary>
    /// Polls Available until a whole phase is buffered. For a 12-byte body, 4 bytes give len = 12,
    /// then the loop waits for 12 more bytes. Any exception stores the error and ends the thread
    /// for good.
    /// </summary>
    private void ReceiveSocket() {
      while (true) {
        try {
          NetworkStream stream = clientSocket.GetStream();
          if (stream.CanRead) {

              if (isHead)
                  {

                      if (clientSocket.Available < 4)
                      {
                          continue;
                      }
                      byte[] head = new byte[4];
                      stream.Read(head, 0, 4);
                      len = ByteTools.BytesToInt(head, 0);
                      isHead =false;

                  }
                  // This is not an else, so a body already buffered is read in the same pass as
                  // its length.
                  if (! isHead)
                  {
                      if (clientSocket.Available < len)
                      {
                          continue;
                      }
                      byte[] responBytes = new byte[len];
                      stream.Read(responBytes, 0, len);
                      isHead = true;
                      RespPackageBuild(responBytes);
                      len = 0;
                  }
              }
          }
          catch (Exception e)
          {
              SocketException = e;
              Debug.LogError("Receive : Error :" + e);
              break;
          }
      }
    }

    /// <summary>
    /// Invalid JSON, or a body that is not an object, throws here; the receive loop catches this
    /// and stops.
    /// </summary>
    private void RespPackageBuild(byte[] bytes) {
        UnityEngine.Debug.Log("RespPackageBuild !!! bytes.Length " + bytes.Length);
        string data = Encoding.UTF8.GetString(bytes);
    	UnityEngine.Debug.Log("receive data :: " + data.Length + " :: " + data);
        JObject jTable = JObject.Parse(data);
        Header responseHeader = null;
       
        if (jTable["header"] != null)
        {
   
            JObject header = (JObject)jTable["header"];
            responseHeader =   JsonConvert.DeserializeObject<Header>(header.ToString()); 
         
        }
        if (responseHeader != null)
        {
            // A null result means no pending request matched this cmd, and the message is treated
            // as a server push.
            NetRequest netRequest = Pool.GetNetRequest(responseHeader.cmd);
            JProperty jp = jTable.Property("body");
            // A message may come with a header alone; it is taken as one with an empty body.
            var jObj = jp != null ? jp.Value : null;
            if (jObj != null && !(string.IsNullOrEmpty(jObj.ToString())))
            {
                JObject body = (JObject)jTable["body"];
           

					if (netRequest != null)
					{
						netRequest.respHeader = responseHeader;
						netRequest.resp = body.ToString();

						Pool.SwapNetRequest(netRequest);

					}
					else
					{
						// For a push, a new request is built whose msg header and response header
						// are both the received header.
						UnityEngine.Debug.Log("服务器主动发送情况");
						NetRequest serviceNotify = new NetRequest();
						serviceNotify.msg = new RequestMsg();
						serviceNotify.msg.header = responseHeader;
						serviceNotify.respHeader = responseHeader;
						serviceNotify.resp = body.ToString();

						Pool.FillList(serviceNotify);
					}
            }
            else
            {
                // A header-only message with no matching request is dropped.
                if (netRequest != null)
                {
                    netRequest.respHeader = responseHeader;
                    Pool.SwapNetRequest(netRequest);
                }
            }
        }
        else
        {
            UnityEngine.Debug.LogError("无header数据,无法解析");
        }
    }

    // 发送数据
    private void Send(byte[] msg) {
      try {

         // A 5-byte message becomes a 9-byte frame: bytes 0–3 hold the length 5 and bytes 4–8 hold
         // the message.
         byte[] request = new byte[4 + msg.Length];
         ByteTools.IntToBytes(msg.Length).CopyTo(request, 0);
         msg.CopyTo(request, 4);

         clientSocket.GetStream().Write(request, 0, request.Length);

     } catch (Exception e) {
        SocketException = e;
        Debug.LogError("Send : Error : " + e);
     }
    }
	private void Send(string strData) {
        Debug.Log("Sent bytes to server:  " + strData);
        byte[] data = Encoding.UTF8.GetBytes(strData);			
		Send(data);	            
    }

    public void Send(NetRequest netRequest)
    {
        if (netRequest != null)
        {
            // Pool.Fill runs before the write, so it happens even when the send then fails and
            // only the error is recorded.
            Pool.Fill(netRequest);
            Send(JsonParser.ToString(netRequest.msg));

        }
        else
        {
            UnityEngine.Debug.Log("netRequest is null !!!!");
        }

    }

    private void SendCallback(IAsyncResult ar) {
    }

    /// <summary>
    /// The constructor always assigns clientSocket, so this is true only after Closed.
    /// </summary>
    public bool IsNull() {
        return clientSocket == null;
    }

    public static Exception getException()
    {
        return SocketException;
    }

	/// <summary>
	/// Resetting the static error and _instance lets the next Instance call build a fresh
	/// connection with no stale error.
	/// </summary>
	public void Closed() {
		UnityEngine.Debug.LogWarning("UnitySocket Closed!!!");
		if (clientSocket != null && clientSocket.Connected) {
			clientSocket.Close();
		}
		if (receiveThread != null) {
            receiveThread.Abort();
		}
        if (SocketException != null)
        {
            SocketException = null;
        }
        clientSocket = null;
        _instance= null;
	}


}

/*
 * Fetches network time over NTP. GetNetTime resets lastGetTime to 1970-01-01 as a not-yet marker,
 * starts an asynchronous DNS lookup of the server, and starts a coroutine that polls for the
 * marker to change. The DNS callback takes the first resolved address and runs getWebTime, which
 * does a blocking UDP exchange and writes lastGetTime. The coroutine reports success once the
 * marker changes, or failure if its polling window ends with the year still 1970.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public class NTPTime:MonoBehaviour{
	private static NTPTime _instance=null;
	private const string ntpServer="time1.apple.com";
	private IPAddress connectIP;
	public DateTime lastGetTime;


    public static NTPTime Instance
    {
        get {
            if (_instance==null){
                // Created lazily as a component on the Main object, so Main.instance must exist at
                // first access.
                _instance = Main.instance.gameObject.AddComponent<NTPTime>();
			}
			return _instance;
		}
	}

	 public void GetNetTime(UnityEngine.Events.UnityAction<DateTime> successActoin,UnityEngine.Events.UnityAction failedAction){
	 	lastGetTime = new DateTime(1970,1,1);
	 	DoGetHostEntryAsync(ntpServer);
        StartCoroutine(CheckResult(successActoin, failedAction));
	 }

     System.Collections.IEnumerator CheckResult(UnityEngine.Events.UnityAction<DateTime> successActoin, UnityEngine.Events.UnityAction failedAction)
     {
         var delayF = 300;

         // Checks once per fixed update for up to 300 steps. Success breaks out of the loop, so
         // failedAction runs only when the year is still 1970 afterwards.
         for (int i = 0; i < delayF; i++)
         {
             yield return new WaitForFixedUpdate();
             if (Instance.lastGetTime.Year != 1970)
             {
                 successActoin(Instance.lastGetTime);
                 break;
             }
         }
         if (Instance.lastGetTime.Year == 1970)
         {
             if (failedAction != null)
             {
                 failedAction();
             }
         }
     }
	 void getWebTime(){
		byte[] ntpData=new byte[48];
		ntpData[0]=0x1B;
		IPEndPoint ipEndPoin=new IPEndPoint(connectIP,123);
		Socket sock=new Socket(AddressFamily.InterNetwork,SocketType.Dgram,ProtocolType.Udp);
		sock.Connect(ipEndPoin);
		sock.ReceiveTimeout=2000;
		sock.SendTimeout=2000;
		sock.Send(ntpData);
		sock.Receive(ntpData);
		sock.Close();
		ulong curSecond=BitConverter.ToUInt32(ntpData,40);
		ulong curPart = BitConverter.ToUInt32(ntpData,44);
		curSecond=swapEndian(curSecond);
		curPart=swapEndian(curPart);
		// The fraction is scaled from units of 2^32 to milliseconds. For example, curPart
		// 0x80000000 adds 500 ms.
		var  milliseconds=curSecond*1000+(curPart*1000)/0x100000000L;
		var time=new DateTime(1900,1,1,0,0,0,DateTimeKind.Utc).AddMilliseconds((long)milliseconds);
		lastGetTime=time;
        Debug.Log(lastGetTime);
     }

     public static ManualResetEvent GetHostEntryFinished = new ManualResetEvent(false);
     public class ResolveState
     {
         private string hostName;
          private IPHostEntry resolvedIPs;


         public ResolveState(string host){
            hostName = host;
         }

         public IPHostEntry IPs
         {
             get { return resolvedIPs; }
             set { resolvedIPs = value; }
         }
         public string host
         {
             get { return hostName; }
             set { hostName = value; }
         }

     }
    public void DoGetHostEntryAsync(string hostname)
    {
        GetHostEntryFinished.Reset();
       
        ResolveState state = new ResolveState(hostname);
        Dns.BeginGetHostEntry(state.host, GetHostEntryCallback, state);

    }

    private void GetHostEntryCallback(IAsyncResult ar)
    {
        ResolveState state = (ResolveState)ar.AsyncState;
        state.IPs = Dns.EndGetHostEntry(ar);
        GetHostEntryFinished.Set();

        connectIP = state.IPs.AddressList[0];
		getWebTime();

    }

    /// <summary>
    /// Reverses the byte order of the low 32 bits, so 0x11223344 becomes 0x44332211. The NTP
    /// timestamp fields arrive big-endian.
    /// </summary>
    static uint swapEndian(ulong x)
    {
        return (uint)(((x & 0x000000ff) << 24)+ ((x & 0x0000ff00) <<  8)+ ((x & 0x00ff0000) >>  8)+ ((x & 0xff000000) >> 24));
    }

}

// Stand-in for the time server time1.apple.com (NTP, UDP port 123): it answers on 127.0.0.1:123
// with this machine's clock. The hosts-file line "127.0.0.1 time1.apple.com" points the name here.
using System;
using System.Net;
using System.Net.Sockets;
using System.Threading;

public static class NtpServer
{
    private static UdpClient server;

    /// <summary>Starts the server once; when the port is taken, another one already answers.</summary>
    public static void Start()
    {
        if (server != null) return;
        try
        {
            server = new UdpClient(new IPEndPoint(IPAddress.Loopback, 123));
        }
        catch (SocketException)
        {
            return;
        }
        new Thread(Serve) { IsBackground = true, Name = "NtpServer" }.Start();
    }

    private static void Serve()
    {
        while (true)
        {
            try
            {
                Answer();
            }
            catch (SocketException)
            {
                // A client gone before the answer; a throw here would end the process.
            }
        }
    }

    private static void Answer()
    {
        var client = new IPEndPoint(IPAddress.Any, 0);
        byte[] request = server.Receive(ref client);
        if (request.Length < 48) return;
        byte[] answer = new byte[48];
        // Leap indicator 0, version 3, mode 4 (server); stratum 1.
        answer[0] = 0x1C;
        answer[1] = 1;
        Array.Copy(request, 40, answer, 24, 8);
        double seconds = (DateTime.UtcNow - new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)).TotalSeconds;
        uint whole = (uint)seconds;
        uint fraction = (uint)((seconds - whole) * 4294967296.0);
        for (int offset = 16; offset <= 40; offset += 8)
        {
            if (offset == 24) continue;
            WriteBigEndian(answer, offset, whole);
            WriteBigEndian(answer, offset + 4, fraction);
        }
        server.Send(answer, answer.Length, client);
    }

    private static void WriteBigEndian(byte[] data, int offset, uint value)
    {
        data[offset] = (byte)(value >> 24);
        data[offset + 1] = (byte)(value >> 16);
        data[offset + 2] = (byte)(value >> 8);
        data[offset + 3] = (byte)value;
    }
}

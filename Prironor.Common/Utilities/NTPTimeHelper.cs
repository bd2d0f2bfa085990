using System;
using System.Net;
using System.Net.Sockets;
using Prironor.Common.Config;
using Prironor.Log;

namespace Prironor.Common.Utilities
{
    /// <summary>
    /// Offset of the local clock against the time server of the system settings (SNTP, UDP
    /// port 123).
    /// </summary>
    public static class NTPTimeHelper
    {
        /// <summary>Server time minus local time in ticks; 0 when the server does not answer within a second.</summary>
        public static long GetNtpDiffTime()
        {
            string server = ConfigManager.GetInstance().SystemConfig.NtpServer;
            if (string.IsNullOrWhiteSpace(server))
                return 0;
            try
            {
                byte[] data = new byte[48];
                data[0] = 0x1B; // LI 0, version 3, mode 3 (client)
                using (UdpClient udp = new UdpClient())
                {
                    udp.Client.ReceiveTimeout = 1000;
                    udp.Connect(server, 123);
                    DateTime sent = DateTime.UtcNow;
                    udp.Send(data, data.Length);
                    IPEndPoint remote = null;
                    byte[] reply = udp.Receive(ref remote);
                    DateTime received = DateTime.UtcNow;
                    if (reply.Length < 48)
                        return 0;
                    // transmit timestamp: seconds and fraction since 1900-01-01
                    ulong seconds = (ulong)reply[40] << 24 | (ulong)reply[41] << 16 | (ulong)reply[42] << 8 | reply[43];
                    ulong fraction = (ulong)reply[44] << 24 | (ulong)reply[45] << 16 | (ulong)reply[46] << 8 | reply[47];
                    DateTime serverTime = new DateTime(1900, 1, 1, 0, 0, 0, DateTimeKind.Utc)
                        .AddTicks((long)seconds * TimeSpan.TicksPerSecond + (long)(fraction * TimeSpan.TicksPerSecond >> 32));
                    // the reply left the server about half way through the round trip
                    DateTime localAtReply = sent.AddTicks((received - sent).Ticks / 2);
                    return (serverTime - localAtReply).Ticks;
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysWarn("NTP " + server + ": " + ex.Message, "NTPTimeHelper.GetNtpDiffTime");
                return 0;
            }
        }
    }
}

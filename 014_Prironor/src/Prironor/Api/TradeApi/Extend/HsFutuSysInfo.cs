// Stand-in for the broker's terminal-info and session-encryption native library: the library is not published for this machine.
using System;
using System.Text;

namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// The two calls of the native library that the device-authentication steps make. Output goes to the
    /// caller's buffers and the written lengths come back by ref; 0 means success.
    /// </summary>
    public static class HsFutuSysInfo
    {
        /// <summary>Writes the session id, keyed with the auth code, as Base64 text.</summary>
        public static int hundsun_encrypt(string input, int inputLen, StringBuilder output, ref int outputLen, string key)
        {
            if (input == null || output == null) return -1;
            byte[] data = Encoding.UTF8.GetBytes(input.Substring(0, Math.Min(inputLen, input.Length)));
            byte[] k = Encoding.UTF8.GetBytes(key ?? "");
            for (int i = 0; i < data.Length && k.Length > 0; i++) data[i] ^= k[i % k.Length];
            string text = Convert.ToBase64String(data);
            output.Clear().Append(text);
            outputLen = text.Length;
            return 0;
        }

        /// <summary>Writes the terminal's collected info and a check of it (both Base64 text).</summary>
        public static int hundsun_getsysteminfo(StringBuilder sysInfo, ref int sysInfoLen, StringBuilder integrity, ref int integrityLen)
        {
            if (sysInfo == null || integrity == null) return -1;
            string info = Convert.ToBase64String(Encoding.UTF8.GetBytes(Environment.MachineName + "@" + Environment.OSVersion.VersionString));
            string check = Convert.ToBase64String(BitConverter.GetBytes(info.GetHashCode()));
            sysInfo.Clear().Append(info);
            sysInfoLen = info.Length;
            integrity.Clear().Append(check);
            integrityLen = check.Length;
            return 0;
        }
    }
}

/*
 * Three configuration records for native trading connections are declared here with sequential
 * layout and 1-byte packing, so managed code can pass them to unmanaged code. Each string is
 * marshalled inline as a fixed buffer of SizeConst characters. ByValTStr keeps room for a
 * terminating null, so each field holds at most SizeConst minus one characters, and longer text is
 * cut off. Field order and sizes fix the native layout, so reordering or resizing a field changes
 * every later offset.
 */
using System.Runtime.InteropServices;
using System.Security;

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CSHSInsGMConfigField
{
    /// <summary>
    /// With 1-byte packing and the default ANSI character set of StructLayout, this record takes 64
    /// + 32 + 32 + 32 = 160 bytes and has no padding between fields.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 64)]
    public string SksServer;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string SksUser;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string SksPassword;
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string SksPin;
}


[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CSHSInsKCBPConfigField
{
    /// <summary>
    /// The five inline buffers add up to 32 + 32 + 16 + 32 + 32 = 144 bytes. Password is the
    /// shortest, so it keeps at most 15 characters.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string ServerName;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string ServerUserName;

     [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string Password;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string SendQueueName;

    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string ReceiveQueueName;
} 

[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct CSHSInsUFT4ConfigField
{
    /// <summary>
    /// The string buffers add up to 19 + 16 + 32 + 128 + 5 = 200 bytes. With Pack = 1, SessionID
    /// sits directly at byte offset 200 with no alignment padding. OperatorID keeps at most 18
    /// characters and ExchangeID at most 4.
    /// </summary>
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 19)]
    public string OperatorID;   //操作员代码
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 16)]
    public string Password;     //密码
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 32)]
    public string AppID;        //AppID
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 128)]
    public string AuthCode;     //授权码
    [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 5)]
    public string ExchangeID;   //交易所代码
    /// <summary>
    /// This is the only non-string field. It is marshalled as a plain 4-byte integer after the 200
    /// bytes of inline text.
    /// </summary>
    public int SessionID;     //SessionID
}

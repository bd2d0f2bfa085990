using System.Runtime.InteropServices;

namespace HSCMDAPI_CLR{
    //监控指令API回调
    public interface CSHSCmdSpi 
    {
	    //当客户端与指令交易后台建立起通信连接
	    void OnFrontConnected();
	    //当客户端与指令交易后台通信连接断开时
	    void OnFrontDisconnected(int nResult);

	    //响应监控指令登录
	    void OnRspUserLogin(CSHSRspCmdLoginField pRspUserLogin, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);

	    //响应监控指令下单提交
	    void OnRspCmdInsert(CSHSRspCmdInsertField pRspCmdInsert, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);

	    //响应监控指令状态操作
	    void OnRspCmdStatusAction(CSHSRspCmdStatusActionField pRspCmdStatusAction, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);

	    //响应监控指令其他操作
	    void OnRspCmdAction(CSHSRspCmdActionField pRspCmdAction, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);

	    //响应监控指令查询-CmdWeb
	    void OnRspQryCmd(CSHSCmdField pRspQryCmd, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);
	    //响应监控指令委托查询-CmdWeb
	    void OnRspQryCmdOrder(CSHSCmdOrderField pRspQryCmdOrder, CSHSRspInfoField pRspInfo, int nRequestID, [MarshalAs(UnmanagedType.U1)]bool bIsLast);

	    //监控指令主动回报-CmdWeb
	    void OnRtnCmdInfoEx(CSHSCmdField pRtnCmd);
	    //监控指令委托主动回报-CmdWeb
	    void OnRtnCmdOrderInfoEx(CSHSCmdOrderField pRtnCmdOrder);

	    //监控指令风控主动回报
	    void OnRtnCmdRisk(CSHSCmdField pCmd, CSHSCmdRiskField pCmdRisk);
    };
}

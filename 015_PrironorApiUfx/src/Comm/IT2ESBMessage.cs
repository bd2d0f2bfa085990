using hundsun.t2sdk;
using System;

namespace Prironor.Api.Ufx.Comm
{
    /// <summary>
    /// Envelope around one T2 business message: routing header fields plus raw buffers.
    /// </summary>
    public interface IT2ESBMessage : IDisposable
    {
        #region 外壳数据元素 end

        /// <summary>
        /// 消息体
        /// 当返回为null时，则Iesb为错误包
        /// </summary>
        CT2BizMessage BizMsg { get; }

        /// <summary>
        /// 包头源数据
        /// </summary>
        Byte[] MsgBuffer { get; set; }

        /// <summary>
        /// 核心包体源数据
        /// </summary>
        Byte[] MsgBody { get; set; }

        /// <summary>
        /// 包类型：具体请参照T2IESB类中定义的常量
        /// 0  请 求
        /// 1  应 答
        /// 2  命 令
        /// 3  请 求 应 答
        /// 4  通 知
        /// 5  保 留
        /// 6  心 跳
        /// 7  保 留
        /// 8  注 册
        /// 9  注 销
        /// 10 呼出请求
        /// </summary>
        Byte PacketType { get; set; }

        /// <summary>
        /// 数据包顺序号  大于零的整数
        /// </summary>
        Int32 PacketID { get; set; }

        /// <summary>
        /// 数据包功能号  大于零的整数  代表该数据包是用来完成哪个明确定义的业务操作
        /// </summary>
        Int32 FunctionID { get; set; }

        /// <summary>
        /// 定向发ansдstation(1) or дsystem(2) or дsubsystem(3) or
        /// дbranch(4) or дcompany(5) or дuser(6).这个也代表自动回执的种类
        /// </summary>
        Int32 IssueType { get; set; }

        /// <summary>
        /// 返回代码（应答包中使用） 小于零表示发生错误  大于等于零表示成功处理
        /// </summary>
        Int32 ReturnCode { get; set; }

        /// <summary>
        /// 报错代码
        /// </summary>
        Int32 ErrorNo { get; set; }

        /// <summary>
        /// 错误信息
        /// </summary>
        String ErrorInfo { get; set; }

        /// <summary>
        /// 目标发送系统标志号：大于零的定长整数  从系统建设的角度出发我们把能够独立运作的单一系统按照特定规则定义系统编号
        /// </summary>
        Int32 SystemNo { get; set; }

        /// <summary>
        /// 目标发送子系统标志  大于零的定长证书  在单一系统运作的情况下，这个字段用作缺省值（-1）
        /// </summary>
        Int32 SubSystemNo { get; set; }

        /// <summary>
        /// 目标发送分支标志  大于零的定长整数   在单一系统运作的情况下，这个字段用作缺省值（-1）
        /// </summary>
        Int32 BranchNo { get; set; }

        /// <summary>
        /// 目标发送公司标志：大于零的定长整数 在单一系统公司化的情况下，这个字段一般用作缺省值（-1）
        /// </summary>
        Int32 CompanyNo { get; set; }

        /// <summary>
        /// 发送系统的SenderID值	标志数据包的发送方
        /// </summary>
        Int32 SenderID { get; set; }

        #endregion

        #region 外壳方法 start

        /// <summary>
        /// 重新设置Buffer
        /// </summary>
        /// <param name="messageBuffer"></param>
        void SetBuffer(Byte[] messageBuffer);

        /// <summary>
        /// 获取Buffer
        /// </summary>
        /// <returns></returns>
        Byte[] GetBuffer();

        /// <summary>
        /// 重新设定KeyInfo
        /// </summary>
        /// <param name="messageBuffer"></param>
        void SetKeyInfo(Byte[] messageBuffer);

        /// <summary>
        /// 获取KeyInfo
        /// </summary>
        /// <returns></returns>
        Byte[] GetKeyInfo();

        /// <summary>
        /// 重新设定Content
        /// </summary>
        /// <param name="messageBuffer"></param>
        void SetContent(Byte[] messageBuffer);

        /// <summary>
        /// 获取Content
        /// </summary>
        /// <returns></returns>
        Byte[] GetContent();

        /// <summary>
        /// 把本数据包从一个请求包转为一个应答包  主要用于通讯系统对收到的请求消息进行自动回复的方式
        /// </summary>
        void ChangeReq2AnsMessage();

        /// <summary>
        /// 获得核心数据包体解释器   不需要配置方式  直接使用自动构造的视图
        /// </summary>
        /// <param name="tag"> 数据解释方式5=CFFMAP 用于调用mc_package </param>
        /// <returns></returns>
        [System.Obsolete]
        IT2UnPacker GetUnPacker(int tag = 8);

        /// <summary>
        /// 释放外壳附带的拆包器
        /// </summary>
        /// <param name="unPacker"></param>
        [System.Obsolete]
        void ReleaseUnPacker(IT2UnPacker unPacker);

        /// <summary>
        /// 重新设置ESBbuffer
        /// </summary>
        void ReSet();
        #endregion
    }
}

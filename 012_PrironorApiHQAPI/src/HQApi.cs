using Prironor.DataModel.Hq.Request;
using Prironor.DataModel.Hq.Rsponse;
using System;
using System.Collections.Generic;
namespace Prironor.Api.HQAPI
{
    /// <summary>
    /// 行情接口统一
    /// </summary>
    public interface HQApi
    {
        /// <summary>
        /// K线回调
        /// </summary>
        event Action<HQApi, RspKLines,bool> OnKLineReceived;

        /// <summary>
        /// 快照行情回调
        /// </summary>
        event Action<HQApi, RspQryHQSnapshot,bool> OnHQReceived;

        /// <summary>
        /// 分时行情
        /// </summary>
        event Action<HQApi, List<RspQryHistickSearchDatetime>,bool> OnTickHQReceived;

        /// <summary>
        /// 绑定核心类
        /// </summary>
        /// <param name="obj"></param>
        void SetOnAction(OnHqSpi obj);
        /// <summary>
        /// 行情服务信息请求
        /// </summary>
        void ReqQryServerInfo();

        /// <summary>
        /// 市场行情请求
        /// </summary>
        /// <param name="req"></param>
        void ReqQryMarketReference(ReqQryHQMarketReference req);

        /// <summary>
        /// 行情订阅请求
        /// </summary>
        /// <param name="req"></param>
        void ReqQrySubScribe(ReqQryHQSubScribe req);

        /// <summary>
        /// 分时快照
        /// </summary>
        /// <param name="req"></param>
        void ReqTickSnapshot(ReqTickSnapshot req);
        /// <summary>
        /// k线请求
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        void ReqKLines(ReqKLinesStruct req,Action<object,bool> callback);
        /// <summary>
        /// k线获取
        /// </summary>
        /// <param name="req"></param>
        /// <returns></returns>
        RspKLines ReqKLines(ReqKLinesStruct req);
        /// <summary>
        /// 保留接口
        /// </summary>
        /// <param name="req"></param>
        /// <param name="callback"></param>
        void ReqTDLines(ReqTDLineStruct req, Action<object, bool> callback);
        /// <summary>
        /// 订阅
        /// </summary>
        void ReqQrySubScribe(List<ReqQryHQSubScribe> reqlst);

        /// <summary>
        /// 合约属性查询
        /// </summary>
        /// <param name="req"></param>
        void ReqCodeProperty(ReqCodeProperty req);
    }

    /// <summary>
    /// Callback sink that an HQApi implementation is bound to through SetOnAction; it receives
    /// decoded responses.
    /// </summary>
    public interface OnHqSpi
    {
        void OnQryServerInfo(RspQryHQServerInfo rsp);

        void OnQryMarketReference(RspQryHQMarketReference rsp, bool bol);

        /// <summary>
        /// isPush tells a pushed update apart from a reply to an explicit query; bol is passed
        /// along with each response.
        /// </summary>
        void OnQrySnapShot(RspQryHQSnapshot rsp,bool bol,bool isPush);

        void OnQrySubScribe(object obj);

        void SubScribe(RspQryHQSnapshot rsp, bool bol);

        void OnTickSnapshot(List<RspQryHistickSearchDatetime> obj);

        /// <summary>
        /// The callback given with the k-line or TD-line request is passed back here so the reply
        /// can reach that caller.
        /// </summary>
        void OnKLines(RspKLines rsp ,bool bol, Action<object, bool> callback);

        void OnTDLines(object obj, bool bol, Action<object, bool> callback);


        void OnCodeProperty(object obj, bool bol);
    }
}

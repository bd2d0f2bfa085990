/*
 * Builds RspQryHQSnapshot quote objects from two response types through extension methods named
 * HQTranstfer. The UfxRspQryHQSnapshot overload copies fields one-to-one and rebuilds its bid and
 * offer depth lists. The Rsp400 overload fills a subset of fields and always produces five fixed
 * depth levels per side. CtpFutuSysInfo calls a native function that writes system information
 * into an unmanaged buffer and returns the bytes as Base64 text, and it can also write a byte
 * array to a file. KsFutuSysInfo supplies an empty string in place of such data.
 */
using System;
using System.Collections.Concurrent;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Api.Ufx.Response;
using System.IO;
using Prironor.Log;
using Prironor.Api.TradeApi.Extend;
using System.Runtime.InteropServices;
namespace Prironor.Api.TradeApi.Extend
{
    /// <summary>
    /// 行情对象转换处理
    /// </summary>
    public static class HQTool
    {
        #region DM=>Ufx(行情快照查询应答)
        /// <summary>
        /// 行情快照查询应答转换
        /// </summary>
        /// <param name="rsp">传入获取的行情信息</param>
        /// <returns>返回行情快照查询应答</returns>
        public static RspQryHQSnapshot HQTranstfer(this UfxRspQryHQSnapshot rsp)
        {
            // Scalar fields are copied under the same names with no conversion or checks, so the
            // result mirrors the source snapshot.
            RspQryHQSnapshot hq = new RspQryHQSnapshot();
            hq.CurrMonth = rsp.CurrMonth;
            hq.BuyOrSale = rsp.BuyOrSale;
            hq.ProductType = rsp.ProductType;
            hq.ExePrice = rsp.ExePrice;
            hq.SoptExePric = rsp.SoptExePric;
            hq.Eps = rsp.Eps;
            hq.ActivityDegree = rsp.ActivityDegree;
            hq.IntrinsicValue = rsp.IntrinsicValue;
            hq.TimeValue = rsp.TimeValue;
            hq.OriginalExchangeType = rsp.OriginalExchangeType;
            hq.TickSize = rsp.TickSize;
            hq.DeltaBusinessAmount = rsp.DeltaBusinessAmount;
            hq.DeltaHoldAmount = rsp.DeltaHoldAmount;
            hq.DeltaBusinessScale = rsp.DeltaBusinessScale;
            hq.DataTimestamp = rsp.DataTimestamp;
            hq.Amplitude = rsp.Amplitude;
            hq.BusinessAmountIn = rsp.BusinessAmountIn;
            hq.BusinessAmountOut = rsp.BusinessAmountOut;
            hq.CirculationAmount = rsp.CirculationAmount;
            hq.TotalShares = rsp.TotalShares;
            hq.EntrustDiff = rsp.EntrustDiff;
            hq.Bps = rsp.Bps;
            hq.Code = rsp.Code;
            hq.CodeName = rsp.CodeName;
            hq.UnderlyingCode = rsp.UnderlyingCode;
            hq.PxChangeRate = rsp.PxChangeRate;
            hq.LastPx = rsp.LastPx;
            hq.BuyPx = rsp.BuyPx;
            hq.SalePx = rsp.SalePx;
            hq.LastAmount = rsp.LastAmount;
            hq.Speed = rsp.Speed;
            hq.BuyAmount = rsp.BuyAmount;
            hq.SaleAmount = rsp.SaleAmount;
            hq.PxChange = rsp.PxChange;
            hq.BusinessAmount = rsp.BusinessAmount;
            hq.BusinessBalance = rsp.BusinessBalance;
            hq.HoldAmount = rsp.HoldAmount;
            hq.WHouseBad = rsp.WHouseBad;
            hq.PrevSettlement = rsp.PrevSettlement;
            hq.Premium = rsp.Premium;
            hq.PrecFunds = rsp.PrecFunds;
            hq.TurnoverRatio = rsp.TurnoverRatio;
            hq.OpenPx = rsp.OpenPx;
            hq.HighPx = rsp.HighPx;
            hq.LowPx = rsp.LowPx;
            hq.PreClosePx = rsp.PreClosePx;
            hq.VolRatio = rsp.VolRatio;
            hq.LastAndOpenPx = rsp.LastAndOpenPx;
            hq.ExchangeType = rsp.ExchangeType;
            hq.MicAbbr = rsp.MicAbbr;
            hq.FinanceName = rsp.FinanceName;
            hq.HqLevel = rsp.HqLevel;
            hq.HqTypeCode = rsp.HqTypeCode;
            hq.TradeStatus = rsp.TradeStatus;
            hq.ClosePx = rsp.ClosePx;
            hq.AvgPx = rsp.AvgPx;
            hq.WavgPx = rsp.WavgPx;
            hq.BusinessCount = rsp.BusinessCount;
            hq.UpPx = rsp.UpPx;
            hq.DownPx = rsp.DownPx;
            hq.EntrustRate = rsp.EntrustRate;
            hq.TradeSection = rsp.TradeSection;
            hq.MarketValue = rsp.MarketValue;
            hq.CirculationValue = rsp.CirculationValue;
            hq.PrevAmount = rsp.PrevAmount;
            hq.AmountDelta = rsp.AmountDelta;
            hq.Settlement = rsp.Settlement;
            hq.PriceStep = rsp.PriceStep;
            hq.WeaveType = rsp.WeaveType;
            hq.DynPbRate = rsp.DynPbRate;
            hq.ContractUnit = rsp.ContractUnit;
            hq.ExerciseType = rsp.ExerciseType;
            hq.TotalOfferqty = rsp.TotalOfferqty;
            hq.TotalBidqty = rsp.TotalBidqty;
            hq.TotalOfferTurnover = rsp.TotalOfferTurnover;
            hq.TotalBidTurnover = rsp.TotalBidTurnover;
            hq.SubType = rsp.SubType;
            hq.PreDelta = rsp.PreDelta;
            hq.CurrDelta = rsp.CurrDelta;
            hq.UpdateTime = rsp.UpdateTime;
            hq.OpenRestriction = rsp.OpenRestriction;
            hq.OpenInterest = rsp.OpenInterest;
            hq.PreOpenInterest = rsp.PreOpenInterest;
            hq.ChangeDirection = rsp.ChangeDirection;
            hq.MaxMarketAmount = rsp.MaxMarketAmount;
            hq.MaxLimitedAmount = rsp.MaxLimitedAmount;
            hq.CombTye = rsp.CombTye;
            hq.SpOrArb = rsp.SpOrArb;
            hq.Hedge = rsp.Hedge;
            hq.CombCodeId = rsp.CombCodeId;
            hq.ReportFlag = rsp.ReportFlag;

            // Depth levels are rebuilt in source order with only EntrustCount and EntrustPx
            // copied; TotalEntrustAmount keeps its default here, unlike in the Rsp400 mapping. An
            // empty source list gives an empty list.
            foreach (UfxFiveRangeHQ hqFive in rsp.BidGrd)
            {
                FiveRangeHQ f = new FiveRangeHQ();
                f.EntrustCount = hqFive.EntrustCount;
                f.EntrustPx = hqFive.EntrustPx;
                hq.BidGrd.Add(f);
            }

            foreach (UfxFiveRangeHQ hqFive in rsp.OfferGrp)
            {
                FiveRangeHQ f = new FiveRangeHQ();
                f.EntrustCount = hqFive.EntrustCount;
                f.EntrustPx = hqFive.EntrustPx;
                hq.OfferGrp.Add(f);
            }
            return hq;
        }
        #endregion

        #region DM=>Ufx(证券实时行情)
        /// <summary>
        /// Maps a Rsp400 quote onto the snapshot type, filling only the properties set in the
        /// initializer and the depth lists; every other snapshot property stays at its default.
        /// </summary>
        public static RspQryHQSnapshot HQTranstfer(this Rsp400 rsp)
        {
            // ClosePrice goes into PreClosePx, not ClosePx, and ProductType is fixed to '6'
            // whatever the input. The top-of-book BuyPx/BuyAmount and SalePx/SaleAmount repeat
            // level 1 of the depth built below.
            RspQryHQSnapshot hq = new RspQryHQSnapshot()
            {
                LastPx = rsp.LastPrice,
                OpenPx = rsp.OpenPrice,
                PreClosePx = rsp.ClosePrice,
                HighPx = rsp.HighPrice,
                LowPx = rsp.LowPrice,
                BusinessBalance = rsp.BusinessBalance,
                BusinessAmount = rsp.BusinessAmount,
                Code = rsp.StockCode,
                CodeName = rsp.StockName,
                ProductType = '6',//6.证券产品状态
                BuyPx = rsp.BuyPrice1, BuyAmount = rsp.BuyAmount1, SalePx = rsp.SalePrice1, SaleAmount = rsp.SaleAmount1
            };
            // Always adds exactly five bid and five ask levels, with level 1 at index 0, even when
            // a level is empty. Each amount, a uint, is used both as EntrustCount and as
            // TotalEntrustAmount.
            FiveRangeHQ buy1 = new FiveRangeHQ();
            buy1.EntrustCount = rsp.BuyAmount1;
            buy1.EntrustPx = rsp.BuyPrice1;
            buy1.TotalEntrustAmount = rsp.BuyAmount1;
            hq.BidGrd.Add(buy1);
            FiveRangeHQ buy2 = new FiveRangeHQ();
            buy2.EntrustCount = rsp.BuyAmount2;
            buy2.EntrustPx = rsp.BuyPrice2;
            buy2.TotalEntrustAmount = rsp.BuyAmount2;
            hq.BidGrd.Add(buy2);
            FiveRangeHQ buy3 = new FiveRangeHQ();
            buy3.EntrustCount = rsp.BuyAmount3;
            buy3.EntrustPx = rsp.BuyPrice3;
            buy3.TotalEntrustAmount = rsp.BuyAmount3;
            hq.BidGrd.Add(buy3);
            FiveRangeHQ buy4 = new FiveRangeHQ();
            buy4.EntrustCount = rsp.BuyAmount4;
            buy4.EntrustPx = rsp.BuyPrice4;
            buy4.TotalEntrustAmount = rsp.BuyAmount4;
            hq.BidGrd.Add(buy4);
            FiveRangeHQ buy5 = new FiveRangeHQ();
            buy5.EntrustCount = rsp.BuyAmount5;
            buy5.EntrustPx = rsp.BuyPrice5;
            buy5.TotalEntrustAmount = rsp.BuyAmount5;
            hq.BidGrd.Add(buy5);

            // The ask side mirrors the bid side: SaleAmount1..5 and SalePrice1..5 fill OfferGrp in
            // order, level 1 first.
            FiveRangeHQ sale1 = new FiveRangeHQ();
            sale1.EntrustCount = rsp.SaleAmount1;
            sale1.EntrustPx = rsp.SalePrice1;
            sale1.TotalEntrustAmount = rsp.SaleAmount1;
            hq.OfferGrp.Add(sale1);
            FiveRangeHQ sale2 = new FiveRangeHQ();
            sale2.EntrustCount = rsp.SaleAmount2;
            sale2.EntrustPx = rsp.SalePrice2;
            sale2.TotalEntrustAmount = rsp.SaleAmount2;
            hq.OfferGrp.Add(sale2);
            FiveRangeHQ sale3 = new FiveRangeHQ();
            sale3.EntrustCount = rsp.SaleAmount3;
            sale3.EntrustPx = rsp.SalePrice3;
            sale3.TotalEntrustAmount = rsp.SaleAmount3;
            hq.OfferGrp.Add(sale3);
            FiveRangeHQ sale4 = new FiveRangeHQ();
            sale4.EntrustCount = rsp.SaleAmount4;
            sale4.EntrustPx = rsp.SalePrice4;
            sale4.TotalEntrustAmount = rsp.SaleAmount4;
            hq.OfferGrp.Add(sale4);
            FiveRangeHQ sale5 = new FiveRangeHQ();
            sale5.EntrustCount = rsp.SaleAmount5;
            sale5.EntrustPx = rsp.SalePrice5;
            sale5.TotalEntrustAmount = rsp.SaleAmount5;
            hq.OfferGrp.Add(sale5);

            return hq;
        }
        #endregion

    }

    /// <summary>
    /// 期货网络信息采集类
    /// </summary>
    public class CtpFutuSysInfo
    {
        /// <summary>
        /// Binds to the native export by its decorated entry-point name with cdecl and ANSI
        /// marshaling. The function fills the buffer at pSystemInfo and reports a byte count
        /// through nLen. The library is loaded on the first call, which is where
        /// DllNotFoundException or EntryPointNotFoundException would surface.
        /// </summary>
        [DllImport("../../WinDataCollect.dll", EntryPoint = "?CTP_GetSystemInfo@@YAHPADAAH@Z", CharSet = CharSet.Ansi, CallingConvention = CallingConvention.Cdecl)]
        public extern static int CTP_GetSystemInfo(IntPtr pSystemInfo, ref int nLen);

        /// <summary>
        /// Returns the collected system-information bytes as Base64 text, or an empty string when
        /// the native call reported no bytes or threw.
        /// </summary>
        public static string GetCtpSysInfo()
        {
            string sysinfo="";
            int nlen = 0;
            // A fixed 1024-byte unmanaged buffer is passed to the native function; nlen starts at
            // 0, so a call that reports nothing leaves the result empty.
            IntPtr ptr = Marshal.AllocHGlobal(1024);
            try
            {
                // The int return value is not checked; only the length written to nlen decides
                // whether any data is read.
                CTP_GetSystemInfo(ptr,ref nlen);
                
                if (nlen > 0)
                {

                    // Copies exactly nlen bytes out of the unmanaged buffer into managed memory
                    // before encoding.
                    byte[] sysinfobytes = new byte[nlen];
                    Marshal.Copy(ptr, sysinfobytes, 0, nlen);
                    // Base64 turns the raw bytes into text; for example, 3 bytes become 4
                    // characters, and 5 bytes become 8 with padding.
                    sysinfo= Convert.ToBase64String(sysinfobytes);
                    NLogger.LogSysInfo("CTP 采集信息：" + sysinfo);

                }
            }
            catch (Exception err)
            {
                // Any exception, including a failed library load, is logged and swallowed, and the
                // method goes on to return sysinfo, normally still the empty string.
                NLogger.LogSysError(err, "HsFutuSysInfo.CtpFutuSysInfo.GetCtpSysInfo");
            }
            // Placed after the try/catch, so the buffer is released on both the success path and
            // the logged-failure path.
            Marshal.FreeHGlobal(ptr);
            return sysinfo; 
        }

        /// <summary>
        /// Writes data to filepath, replacing any existing file because of FileMode.Create. Errors
        /// are logged with an empty context string and not rethrown, so the caller cannot tell
        /// whether the write happened.
        /// </summary>
        public static void SaveToFile(string filepath,byte[] data)
        {
            FileStream stream = null;
            try
            {
                stream = new FileStream(filepath, FileMode.Create);
                stream.Write(data, 0, data.Length);
            }
            catch (Exception err)
            {
                NLogger.LogSysError(err, "");
            }
            finally
            {
                if (stream != null)
                {
                    // Closes the stream even when Write threw, releasing the file handle.
                    stream.Close();
                }
            }
        }
    }

    public class KsFutuSysInfo
    {
        /// <summary>
        /// Returns an empty string on every call; nothing is collected.
        /// </summary>
        public static string  GetKsSysInfo()
        {
            return "";
        }
    }
}

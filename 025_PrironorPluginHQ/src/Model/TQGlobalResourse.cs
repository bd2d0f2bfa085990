/*
 * Keeps one shared, lazily built instance that turns status codes into display text and holds
 * brushes and strings read from application resources. Callers reach it through GetInstance. The
 * first call runs the private constructor, which loads every brush and string once, so those
 * resources must be loadable by then. Each lookup asks LangManager which table to use, so a
 * language change applies on the next call.
 */
using Prironor.Common.Utilities;
using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace Prironor.Plugin.HQ.Model
{
    public class TQGlobalResourse
    {
        /// <summary>
        /// The default Lazy mode lets only one thread run the factory, so concurrent first calls
        /// share one instance.
        /// </summary>
        private static Lazy<TQGlobalResourse> singleton = new System.Lazy<TQGlobalResourse>(() => new TQGlobalResourse());
        public static TQGlobalResourse GetInstance()
        {
            return singleton.Value;
        }
        /// <summary>
        /// Null, empty or whitespace input gives an empty string. A code missing from the active
        /// table comes back unchanged, so "Z" returns "Z".
        /// </summary>
        public string GetSoptStatus(string status)
        {
            if (string.IsNullOrWhiteSpace(status))
            {
                return "";
            }
            if (LangManager.IsChineseLang())
            {
                if (SoptStatus.ContainsKey(status))
                {
                    return SoptStatus[status];
                }
            }
            else
            {
                if (EnSoptStatus.ContainsKey(status))
                {
                    return EnSoptStatus[status];
                }
            }
            return status;
        }
        /// <summary>
        /// Unlike GetSoptStatus, a char missing from the active table gives an empty string, as
        /// does '\0', so '9' returns "".
        /// </summary>
        public string GetFutuStatus(char status)
        {
            if (status == '\0')
            {
                return "";
            }
            if (LangManager.IsChineseLang())
            {
                if (FutuStatus.ContainsKey(status))
                {
                    return FutuStatus[status];
                }
            }
            else
            {
                if (EnFutuStatus.ContainsKey(status))
                {
                    return EnFutuStatus[status];
                }
            }
            return "";
        }
        /// <summary>
        /// Keys are case-sensitive, so "c" does not match "C" and is returned as is.
        /// </summary>
        private Dictionary<string, string> SoptStatus = new Dictionary<string, string>() {
  { "1", "全天停牌" },
  { "C", "集合竞价" },
  { "T", "连续交易" },
  { "B", "休市" },
  { "E", "闭市" },
  { "M", "熔断(盘中集合竞价)" },
  { "N", "熔断(暂停交易至闭市）" },
  { "P", "临时停牌" },
  { "S", "启动(开市前)" },
  { "U", "收盘集合竞价" },
  { "V", "波动性中断" }
        };
        private Dictionary<char, string> FutuStatus = new Dictionary<char, string>() {
   {'0',"连接断开"},
   {'1',"开盘前"},
   {'2',"集合报价"},
   {'3',"竞价平衡"},
   {'4',"竞价撮合"},
   {'5',"连续交易"},
   {'6',"暂停交易"},
   {'7',"闭市"},
        {'X',"未知"}
        };
        /// <summary>
        /// Has the same eleven keys as SoptStatus.
        /// </summary>
        private Dictionary<string, string> EnSoptStatus= new Dictionary<string, string>() {
  { "1", "Suspension" },
  { "C", "Call Auction" },
  { "T", "Continuous" },
  { "B", "Stoped" },
  { "E", "Closed" },
  { "M", "Circuit breaker (intraday call auction)" },
  { "N", "Circuit breaker (suspended trading until the market is closed)" },
  { "P", "Temporary suspension" },
  { "S", "Launch" },
  { "U", "Closing call auction" },
  { "V", "Volatility disruption" }
        };
        /// <summary>
        /// Has the same nine keys as FutuStatus.
        /// </summary>
        private Dictionary<char, string> EnFutuStatus = new Dictionary<char, string>() {
   {'0',"Disconnect"},
   {'1',"before opening"},
   {'2',"Collection quotes"},
   {'3',"Bid balance"},
   {'4',"Bid matching"},
   {'5',"Continuous"},
   {'6',"Suspended"},
   {'7',"Closed"},
        {'X',"Unknown"}
        };
        /// <summary>
        /// The four tables are field initializers, so they are filled before this body runs.
        /// RedColor and GreenColor wrap Color resources in new brushes, the others load brushes
        /// directly, and AvgColor uses a fixed hex literal.
        /// </summary>
        private TQGlobalResourse()
        {
            this.InTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("InTheMoneyBG");
            this.OutOfTheMoneyBG = ResourceUtility.LoadResource<SolidColorBrush>("OutOfTheMoneyBG");
            this.ColorTransparent = ResourceUtility.LoadResource<SolidColorBrush>("ColorTransparent");
            this.DefatultFgColor = ResourceUtility.LoadResource<SolidColorBrush>("FontBrush");
            this.RedColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>("RedColor"));
            this.GreenColor = new SolidColorBrush(ResourceUtility.LoadResource<System.Windows.Media.Color>("GreenColor"));
            this.AvgColor = new SolidColorBrush((Color)ColorConverter.ConvertFromString("#3070BD"));
            // Loads the same key as ColorTransparent.
            this.AvgNormalColor = ResourceUtility.LoadResource<SolidColorBrush>("ColorTransparent");
            // The sale fields take the Ask strings and the buy fields take the Bid strings.
            strSalePx = ResourceUtility.LoadString("strHQAsk");
            strSaleVol = ResourceUtility.LoadString("strHQAskVol");
            strBuyPx = ResourceUtility.LoadString("strHQBid");
            strBuyVol = ResourceUtility.LoadString("strHQBidVol");
        }
        public SolidColorBrush InTheMoneyBG;
        public SolidColorBrush OutOfTheMoneyBG;
        public SolidColorBrush ColorTransparent;
        public SolidColorBrush DefatultFgColor;
        public SolidColorBrush RedColor;
        public SolidColorBrush GreenColor;
        public SolidColorBrush AvgColor;
        public SolidColorBrush AvgNormalColor;
        public string strBuyPx;
        public string strBuyVol;
        public string strSalePx;
        public string strSaleVol;
    }
}

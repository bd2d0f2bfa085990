/*
 * View model for six market indicators tied to one bread value: Vix, PD, Skew and three PCR
 * figures. The constructor attaches the quote handler once. Init builds one product code per
 * indicator from bread and subscribes to each code. Each incoming snapshot whose ProdCode matches
 * a code updates the matching property. Each command publishes its indicator's current code
 * through the event aggregator. Dispose clears this instance's subscriptions and detaches the
 * handler. Call Init before relying on the codes, since they stay null until then.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Documents;
using System.Windows.Input;
using HSUCF.WPF.Core;
using SELLAFEN.OptionBase;
using IUV.Core;
using IUV.Common.Models;
using IUV.Adapter.Quote;


namespace SELLAFEN.OptionAnalysisControl
{
    /// <summary>
    /// 核心数据区域
    /// </summary>
    public class OptionStatisticsExDataRegion : ViewModelBase, IDisposable
    {
        #region 数据定义
        /// <summary>
        /// 顺序
        /// </summary>
        private string m_Bread;

        /// <summary>
        /// 获取或设置 抵销标
        /// </summary>
        public string Bread
        {
            // Holds bread exactly as passed to Init, without upper-casing, so its case can differ
            // from the codes built from it.
            get { return m_Bread; }
            private set { m_Bread = value; }
        }

        /// <summary>
        /// 获取或设置 VIX
        /// </summary>
        public double Vix
        {
            // The six indicator values live in the base class store, keyed by the property lambda.
            // Within this class they are written by the quote handler and, for Vix only, by the
            // constructor.
            get { return GetValue(() => Vix); }
            set { SetValue(() => Vix, value); }
        }

        /// <summary>
        /// 获取或设置 PD
        /// </summary>
        public double PD
        {
            get { return GetValue(() => PD); }
            set { SetValue(() => PD, value); }
        }

        /// <summary>
        /// 获取或设置 Skew
        /// </summary>
        public double Skew
        {
            get { return GetValue(() => Skew); }
            set { SetValue(() => Skew, value); }
        }

        /// <summary>
        /// 获取或设置 PCR 总价值
        /// </summary>
        public double PCRAmount
        {
            get { return GetValue(() => PCRAmount); }
            set { SetValue(() => PCRAmount, value); }
        }

        /// <summary>
        /// 获取或设置 PCR 手数
        /// </summary>
        public double PCRBalance
        {
            get { return GetValue(() => PCRBalance); }
            set { SetValue(() => PCRBalance, value); }
        }

        /// <summary>
        /// 获取或设置 PCR 持仓
        /// </summary>
        public double PCRPosition
        {
            get { return GetValue(() => PCRPosition); }
            set { SetValue(() => PCRPosition, value); }
        }

        #endregion

        #region 数据定义-命令

        /// <summary>
        /// 获取 Vix 处理
        /// </summary>
        public ICommand VixCommand
        {
            get
            {
                // Each read of the getter builds a new RelayCommand. The delegate reads the code
                // field only when it runs, so an instance created before a later Init still
                // publishes the new code.
                return new RelayCommand(delegate
                {
                    PubVixQuote();
                });
            }
        }

        /// <summary>
        /// 获取 PD 处理
        /// </summary>
        public ICommand PDCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    PubPDQuote();
                });
            }
        }

        /// <summary>
        /// 获取 Skew 处理
        /// </summary>
        public ICommand SkewCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    PubSkewQuote();
                });
            }
        }

        /// <summary>
        /// 获取 PCRAmount 处理
        /// </summary>
        public ICommand PCRAmountCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    PubPCRAmountQuote();
                });
            }
        }

        /// <summary>
        /// 获取 PCRBalance 处理
        /// </summary>
        public ICommand PCRBalanceCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    PubPCRBalanceQuote();
                });
            }
        }

        /// <summary>
        /// 获取 PCRPosition 处理
        /// </summary>
        public ICommand PCRPositionCommand
        {
            get
            {
                return new RelayCommand(delegate
                {
                    PubPCRPositionQuote();
                });
            }
        }
        #endregion

        #region 控件数据定义
        /// <summary>
        /// 获取或设置 Vix 行情代码
        /// </summary>
        private string m_VixQuoteProdCode;

        /// <summary>
        /// 获取或设置 PD 行情代码
        /// </summary>
        private string m_PDQuoteProdCode;

        /// <summary>
        /// 获取或设置 Skew 行情代码
        /// </summary>
        private string m_SkewQuoteProdCode;

        /// <summary>
        /// 获取或设置 PCR Amount 行情代码
        /// </summary>
        private string m_PCRAmountQuoteProdCode;

        /// <summary>
        /// 获取或设置 PCR balance 行情代码
        /// </summary>
        private string m_PCRBalanceQuoteProdCode;

        /// <summary>
        /// 获取或设置 PCR Position balance 行情代码
        /// </summary>
        private string m_PCRPositionQuoteProdCode;

        /// <summary>
        /// 是否已经释放
        /// </summary>
        private bool m_Disposed;

        #endregion

        #region 控件数据处理
        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubVixQuote()
        {
            // Sends the current vix code with the fixed "SHSZSE" market. Before Init the code
            // field is null, so the message carries a null Code.
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_VixQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }

        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubPDQuote()
        {
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_PDQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }

        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubSkewQuote()
        {
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_SkewQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }
       
        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubPCRAmountQuote()
        {
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_PCRAmountQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }

        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubPCRBalanceQuote()
        {
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_PCRBalanceQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }


        /// <summary>
        /// 发布行情消息
        /// </summary>
        private void PubPCRPositionQuote()
        {
            UcfContext.EventAggregator.Publish(new TOfferQuoteCode
            {
                Code = m_PCRPositionQuoteProdCode,
                MarketCode = "SHSZSE"
            });
        }

        #endregion

        #region 控件数据处理 方法
        /// <summary>
        /// 构造函数
        /// </summary>
        public OptionStatisticsExDataRegion()
        {
            // Vix shows 10000 until a snapshot for the vix code arrives. The handler is attached
            // here once per instance, while Init may run many times and only changes the
            // subscribed codes.
            Vix = 10000;
            // 订阅行情消息
            IuvContext.QuoteAdapter.OnPublished += QuoteAdapter_OnPublished;
        }

        /// <summary>
        /// 初始化
        /// </summary>
        /// <param name="bread">顺序的数据</param>
        public void Init(string bread)
        {
            // bread must be non-null, because every code below calls bread.ToUpper(). Old
            // subscriptions are cleared before the new codes are built, so re-running Init with
            // another bread drops the previous six codes.
            Bread = bread;

            // 解除原来的全部订阅
            IuvContext.QuoteAdapter.Subscribe(new List<QuoteCode>(), this,
                    IUV.Common.Models.SubscribeType.ORDINARY);

            // 初始化各个行情项
            m_VixQuoteProdCode = ("vix-" + bread.ToUpper()).PadRight(8, '0');
            // Only bread is upper-cased and the prefix keeps its case. For bread "ab", "vix-AB" is
            // padded to "vix-AB00" and "pd-AB" to "pd-AB000".
            m_PDQuoteProdCode = ("pd-" + bread.ToUpper()).PadRight(8, '0');
            // "skew-AB" becomes "skew-AB0". A code already 8 or more characters long is left as is
            // by PadRight.
            m_SkewQuoteProdCode = ("skew-" + bread.ToUpper()).PadRight(8, '0');
            // Shared suffix of the three PCR codes, placed after the fixed "030".
            string t_EndStr = "50";
            // For bread "ab", bread pads to "AB0000", giving "MOAB000003050". The next two codes
            // differ only in their prefix, "ASK" and "HQ".
            m_PCRAmountQuoteProdCode = string.Format("{0}{1}030{2}", "MO", bread.ToUpper().PadRight(6, '0'), t_EndStr);
            m_PCRBalanceQuoteProdCode = string.Format("{0}{1}030{2}", "ASK", bread.ToUpper().PadRight(6, '0'), t_EndStr);
            m_PCRPositionQuoteProdCode = string.Format("{0}{1}030{2}", "HQ", bread.ToUpper().PadRight(6, '0'), t_EndStr);
            //增加深沪交易所的
            // 重新订阅
            IuvContext.QuoteAdapter.Subscribe(m_VixQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE);
            // All six subscriptions use the KLINE type and the "SHSZSE" market, the same market
            // the commands publish with.
            IuvContext.QuoteAdapter.Subscribe(m_PDQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE);
            IuvContext.QuoteAdapter.Subscribe(m_SkewQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE);
            IuvContext.QuoteAdapter.Subscribe(m_PCRAmountQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE);
            IuvContext.QuoteAdapter.Subscribe(m_PCRBalanceQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE); 
            IuvContext.QuoteAdapter.Subscribe(m_PCRPositionQuoteProdCode, "SHSZSE", this,
                SubscribeType.KLINE);


        }

        /// <summary>
        /// 有新行情进入
        /// </summary>
        /// <param name="sender">发送者</param>
        /// <param name="e">参数</param>
        private void QuoteAdapter_OnPublished(object sender, QuoteSnapshot e)
        {
            // 判断是否为目标的行情消息
            if (m_VixQuoteProdCode == e.ProdCode)
            {
                // Codes are checked in order and the first match wins. Snapshots for any other
                // ProdCode are ignored, and LastPrice is cast to double before storing.
                Vix = (double)e.LastPrice;
            }
            else if (m_PDQuoteProdCode == e.ProdCode)
            {
                PD = (double)e.LastPrice;
            }
            else if (m_SkewQuoteProdCode == e.ProdCode)
            {
                Skew = (double)e.LastPrice;
            }
            else if (m_PCRAmountQuoteProdCode == e.ProdCode)
            {
                PCRAmount = (double)e.LastPrice;
            }
            else if (m_PCRBalanceQuoteProdCode == e.ProdCode)
            {
                PCRBalance = (double)e.LastPrice;
            }
            else if (m_PCRPositionQuoteProdCode == e.ProdCode)
            {
                PCRPosition = (double)e.LastPrice;
            }
        }

        #region 继承==> IDisposable 方法


        #region 重载函数

        /// <summary>
        /// 重载实际处理逻辑
        /// </summary>
        /// <param name="disposing"></param>
        protected virtual void Dispose(bool disposing)
        {
            // Later calls return here, so the handler is removed and the subscriptions are cleared
            // only once.
            if (m_Disposed)
            {
                return;
            }

            // 解除订阅消息
            IuvContext.QuoteAdapter.Subscribe(new List<QuoteCode>(), this,
                    IUV.Common.Models.SubscribeType.ORDINARY);

            // 解除消息
            IuvContext.QuoteAdapter.OnPublished -= QuoteAdapter_OnPublished;

            // The flag is set only after both steps finish. If either step throws, a later Dispose
            // tries again. Init after Dispose subscribes again, but the handler stays detached, so
            // the properties no longer change.
            m_Disposed = true;
        }

        #endregion

        #region 实现函数

        /// <summary>
        /// 执行对象释放
        /// </summary>
        public void Dispose()
        {
            // Forwards to the overload, which holds the whole release logic and its once-only
            // guard.
            Dispose(true);
        }

        #endregion

        #endregion


        #endregion
    }
}

/*
 * Declares plain data holders: a container pairing K-line records with dated decimal values, a
 * labelled histogram bin, and a portfolio row whose properties are read and written through the
 * view-model base class. The row can be cloned, and the copy has its order amount raised to at
 * least one.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using IUV.Common.Models;
using IUV.Adapter.Quote.Concepts;
using HSUCF.Log;
using IUV.Component.Quote;
using Microsoft.Win32;
using DevExpress.Xpf.Grid;
using IUV.Core.Extensions;
using HSUCF.WPF.Core;
using DevExpress.Xpf.Editors;
using System.Xml.Serialization;
using System.Media;
using IUV.Component.Quote.Adapter.Concepts;
using HSUCF.Core.Logging;
using ModelBase = HSUCF.WPF.Core.ViewModelBase;
using IUV.Component.Quote.Protocal.Data;
using SELLAFEN.DataCenter;
using IUV.Component.Quote.Protocal;
using HSUCF.Core;
using System.Linq.Expressions;
using System.Windows.Threading;


namespace SELLAFEN.MultipleCombRiskManager
{
    public class KLineContainer
    {
        public IList<KLineInfo> KLines { get; set; }

        public List<ValueEntity> KLinesValue { get; set; }

        /// <summary>
        /// count only sets the starting capacity of both lists; each list starts empty and can
        /// still grow past it.
        /// </summary>
        public KLineContainer(int count = 4)
        {
            KLines = new List<KLineInfo>(count);
            KLinesValue = new List<ValueEntity>(count);
        }

        /// <summary>
        /// A decimal value stamped with a date; instances are held in KLinesValue.
        /// </summary>
        public class ValueEntity
        {
            public DateTime DateTime { get; set; }

            public decimal Value { get; set; }
        }
    }

    public class HistogramBin
    {
        public string Label { get; set; }

        public double Value { get; set; }
    }

    public class CorrelationPortfolioDetail : ModelBase, ICloneable
    {

        #region properties

        #region 股票代码
        /// <summary>
        /// 股票代码
        /// </summary>
        public string StockCode
        {
            // Each property goes through the base class's GetValue and SetValue, which pick out
            // the property from the lambda instead of from a backing field.
            get { return GetValue<string>(() => StockCode); }
            set { SetValue(() => StockCode, value); }
        }

        #endregion

        #region 股票名称
        /// <summary>
        /// 股票名称
        /// </summary>
        public string StockName
        {
            get { return GetValue<string>(() => StockName); }
            set { SetValue(() => StockName, value); }
        }

        #endregion

        #region 市场代码
        /// <summary>
        /// 市场代码
        /// </summary>
        public string MarketCode
        {
            get { return GetValue<string>(() => MarketCode); }
            set { SetValue(() => MarketCode, value); }
        }

        #endregion

        #region 委托数量
        /// <summary>
        /// 委托数量
        /// </summary>
        public int? Amount
        {
            get
            {
                return GetValue<int?>(() => Amount);
            }
            set
            {
                SetValue(() => Amount, value);
            }
        }

        #endregion

        /// <summary>
        /// Copies code, name and market into a new row; callers must cast the returned object back
        /// to CorrelationPortfolioDetail.
        /// </summary>
        public object Clone()
        {
            var item = new CorrelationPortfolioDetail
            {
                StockCode = this.StockCode,
                StockName = this.StockName,
                MarketCode = this.MarketCode,
                Amount = (this.Amount < 1 ? 1 : this.Amount)
            };
            return item;
        }

        #endregion

    }
}

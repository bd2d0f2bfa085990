/*
 * Describes one row of an option strategy position grid: identifiers, contract and category
 * details, holding amounts, Greeks, market prices and row display flags. Properties come in two
 * kinds. One kind is read and written through the inherited ViewModelBase GetValue/SetValue
 * helpers; the other is plain auto-properties that keep their value in the object and never pass
 * through those helpers. Prices, Greeks and margins are mostly strings, so numeric work on them
 * starts with parsing. Paired values, such as current and previous Greeks or IsTotalRow and
 * NotTotalRow, are stored independently, and nothing in the class updates one when the other
 * changes.
 */
using HSUCF.WPF.Controls;
using HSUCF.WPF.Core;

namespace StrategicPortfolioManagement
{
    /// <summary>
    /// Derives from ViewModelBase, which supplies the GetValue/SetValue helpers that the bindable
    /// properties use.
    /// </summary>
    public class OpenInterestModel : ViewModelBase
    {
        /// <summary>
        /// 策略对合码
        /// </summary>
        public string StrategicIndex
        {
            get
            {
                // Goes through the helpers, unlike the neighbouring StrategicNo, StrategicName and
                // StrategicNameExtra, which are plain auto-properties.
                return GetValue<string>(() => StrategicIndex);
            }

            set
            {
                SetValue<string>(() => StrategicIndex, value);
            }
        }

        /// <summary>
        /// 策略编码
        /// </summary>
        public string StrategicNo
        {
            get;
            set;
        }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string StrategicName
        {
            get;
            set;
        }

        /// <summary>
        /// 策略名称扩展
        /// </summary>
        public string StrategicNameExtra
        {
            get;
            set;
        }

        /// <summary>
        /// 保证金
        /// </summary>
        public string Margin
        {
            // Margin is text, so a total over several rows must parse each value first.
            get { return GetValue<string>(() => Margin); }
            set { SetValue<string>(() => Margin, value); }
        }

        /// <summary>
        ///  自动添加策略编码
        /// </summary>
        public int RecordId
        {
            // A plain int with no generation logic here; it reads 0 until some caller assigns a
            // value.
            get;
            set;
        }

        /// <summary>
        /// 唯一标识
        /// </summary>
        public string UniqueIdentification { get; set; }

        /// <summary>
        /// 期权类别代码
        /// </summary>
        public string CategoryCode
        {
            get;
            set;
        }

        /// <summary>
        /// 期权类别名称
        /// </summary>
        public string CategoryName
        {
            get;
            set;
        }

        /// <summary>
        /// 期货合约代码
        /// </summary>
        public string FuturesContractCode
        {
            get;
            set;
        }

        /// <summary>
        /// 期权月份
        /// </summary>
        public string OptionMonth
        {
            get;
            set;
        }

        /// <summary>
        /// 持方类型
        /// </summary>
        public string DirectionType
        {
            get;
            set;
        }

        /// <summary>
        /// 是否是合计行
        /// </summary>
        public bool IsTotalRow
        {
            // IsTotalRow and NotTotalRow are separate auto-properties, and setting one leaves the
            // other as it was. A total row therefore needs IsTotalRow = true and NotTotalRow =
            // false assigned explicitly; both start as false.
            get;
            set;
        }

        /// <summary>
        /// 判断卖出数据源是否优先(主要针对逻辑平仓卖出)
        /// </summary>
        public bool IsPriority
        {
            // Starts as false, and nothing in this class sets it.
            get;
            set;
        }
  
        public string EntrustToken
        {
            // An auto-property, so changes to it bypass GetValue/SetValue, unlike the same-named
            // property in OneKeyStrategyModel.
            get;
            set;
        }

        /// <summary>
        /// 不是合计行
        /// </summary>
        public bool NotTotalRow
        {
            get;
            set;
        }

        /// <summary>
        /// 总持仓数量
        /// </summary>
        public int TotalHoldAmount
        {
            get;
            set;
        }

        /// <summary>
        /// 最大选择持仓量(自由持仓量)
        /// </summary>
        public long MaxChooseHoldAmount
        {
            // A long, while MinChooseHoldAmount and ChooseHoldAmount are int. Comparing
            // ChooseHoldAmount with it widens the int to long, but putting it back into an int
            // needs an explicit cast, which overflows above 2147483647.
            get;
            set;
        }

        /// <summary>
        /// 最小选择持仓量(锁定持仓量)
        /// </summary>
        public int MinChooseHoldAmount
        {
            // Nothing in this class enforces MinChooseHoldAmount <= ChooseHoldAmount <=
            // MaxChooseHoldAmount; any range check is left to the code that assigns
            // ChooseHoldAmount.
            get;
            set;
        }

        /// <summary>
        /// 自由持仓量
        /// </summary>
        public int FreeHoldAmount
        {
            // A bindable int kept apart from MaxChooseHoldAmount, although both describe free
            // holding; updating one does not update the other.
            get { return GetValue<int>(() => FreeHoldAmount); }
            set { SetValue<int>(() => FreeHoldAmount, value); }
        }

        /// <summary>
        /// 策略名称
        /// </summary>
        public string StrategyName
        {
            // Separate from StrategicName; the two can hold different text.
            get;
            set;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool CollapsedTextBlock
        {
            // CollapsedTextBlock and CollapsedComboBox are auto-properties, unlike the bindable
            // CollapsedButton, so they do not go through the helpers.
            get;
            set;
        }

        /// <summary>
        /// 是否显示
        /// </summary>
        public bool CollapsedComboBox
        {
            get;
            set;
        }

        /// <summary>
        /// 期权合约价格
        /// </summary>
        public double OptPriceStep
        {
            // OptPriceStep and AmountPerHand are doubles, unlike the string price fields below, so
            // they can be used in arithmetic without parsing.
            get;
            set;
        }
  
        /// <summary>
        /// 每手单位数量
        /// </summary>
        public double AmountPerHand
        {
            get;
            set;
        }

        /// <summary>
        /// 期货合约名称
        /// </summary>
        public string FuturesContractName
        {
            get { return GetValue<string>(() => FuturesContractName); }
            set { SetValue<string>(() => FuturesContractName, value); }
        }

        /// <summary>
        /// 浮动盈亏
        /// </summary>
        public string FloatingProfitAndLoss
        {
            // Stored as preformatted text; nothing in this class computes it from the prices or
            // amounts.
            get
            {
                return GetValue<string>(() => FloatingProfitAndLoss);
            }

            set
            {
                SetValue<string>(() => FloatingProfitAndLoss, value);
            }
        }

        /// <summary>
        /// 组合Delta
        /// </summary>
        public string Delta
        {
            // Holds the combination-level Delta; SingleDelta and PrevDelta are stored separately,
            // and this setter does not touch them. Gamma, Rho, Theta and Vega below follow the
            // same pattern.
            get
            {
                return GetValue<string>(() => Delta);
            }

            set
            {
                SetValue<string>(() => Delta, value);
            }
        }

        /// <summary>
        /// 组合Gamma
        /// </summary>
        public string Gamma
        {
            get
            {
                return GetValue<string>(() => Gamma);
            }

            set
            {
                SetValue<string>(() => Gamma, value);
            }
        }

        /// <summary>
        /// 组合Rho
        /// </summary>
        public string Rho
        {
            get
            {
                return GetValue<string>(() => Rho);
            }

            set
            {
                SetValue<string>(() => Rho, value);
            }
        }

        /// <summary>
        /// 组合Theta
        /// </summary>
        public string Theta
        {
            get
            {
                return GetValue<string>(() => Theta);
            }

            set
            {
                SetValue<string>(() => Theta, value);
            }
        }

        /// <summary>
        /// 组合Vega
        /// </summary>
        public string Vega
        {
            get
            {
                return GetValue<string>(() => Vega);
            }

            set
            {
                SetValue<string>(() => Vega, value);
            }
        }

        /// <summary>
        /// 模拟价格
        /// </summary>
        public string NewPrice 
        {
            // NewPrice and Volatility are simulation inputs stored as text; nothing in this class
            // parses or uses them.
            get { return GetValue<string>(() => NewPrice); }
            set { SetValue<string>(() => NewPrice, value); }
        }

        /// <summary>
        /// 模拟波动率
        /// </summary>
        public string Volatility
        {
            get { return GetValue<string>(() => Volatility); }
            set { SetValue<string>(() => Volatility, value); }
        }

        /// <summary>
        /// 期权类别
        /// </summary>
        public OptionCategoryModel SelectedOptionCategoryModel
        {
            // The setter only hands the object to SetValue. It does not copy the object's
            // CategoryCode or CategoryName into this row's same-named auto-properties, and setting
            // those does not change the selection.
            get { return GetValue<OptionCategoryModel>(() => SelectedOptionCategoryModel); }
            set { SetValue<OptionCategoryModel>(() => SelectedOptionCategoryModel, value); }
        }

        /// <summary>
        /// 理论的持仓数量
        /// </summary>
        public int TheoryHoldAmount
        {
            // An int here but a double in OneKeyStrategyModel, so values passed between the two
            // need conversion.
            get
            {
                return GetValue<int>(() => TheoryHoldAmount);
            }

            set
            {
                SetValue<int>(() => TheoryHoldAmount, value);
            }
        }

        /// <summary>
        /// 实际的持仓数量
        /// </summary>
        public int ChooseHoldAmount
        {
            get
            {
                // The setter leaves PrevChooseHoldAmount untouched, so a caller that needs the
                // earlier amount must copy it before assigning. For example, copy 5 into
                // PrevChooseHoldAmount before setting ChooseHoldAmount to 8.
                return GetValue<int>(() => ChooseHoldAmount);
            }

            set
            {
                SetValue<int>(() => ChooseHoldAmount, value);
            }
        }

        /// <summary>
        /// 上一次实际的持仓数量
        /// </summary>
        public int PrevChooseHoldAmount { get; set; }

        /// <summary>
        /// 单个Delta
        /// </summary>
        public string SingleDelta
        {
            // The single-contract Greeks are plain strings that change only when assigned
            // directly, and they are independent of the bindable combination values.
            get;
            set;
        }

        /// <summary>
        /// 单个Gamma
        /// </summary>
        public string SingleGamma
        {
            get;
            set;
        }

        /// <summary>
        /// 单个Vega
        /// </summary>
        public string SingleVega
        {
            get;
            set;
        }

        /// <summary>
        /// 单个Theta
        /// </summary>
        public string SingleTheta
        {
            get;
            set;
        }

        /// <summary>
        /// 上一次单个Delta
        /// </summary>
        public string PrevDelta
        {
            // The previous-value Greeks are likewise only updated by explicit assignment; no
            // setter in the class fills them from SingleDelta and the others.
            get;
            set;
        }

        /// <summary>
        ///  上一次个Gamma
        /// </summary>
        public string PrevGamma
        {
            get;
            set;
        }

        /// <summary>
        /// 上一次个Vega
        /// </summary>
        public string PrevVega
        {
            get;
            set;
        }

        /// <summary>
        /// 上一次个Theta
        /// </summary>
        public string PrevTheta
        {
            get;
            set;
        }

        /// <summary>
        /// 执行默认的理论持仓数量
        /// </summary>
        public int StockTheoryHoldAmount
        {
            get
            {
                // StockTheoryHoldAmount and StockChooseHoldAmount form a separate pair from
                // TheoryHoldAmount and ChooseHoldAmount, and the class does not keep the two pairs
                // in step.
                return GetValue<int>(() => StockTheoryHoldAmount);
            }

            set
            {
                SetValue<int>(() => StockTheoryHoldAmount, value);
            }
        }

        /// <summary>
        /// 执行默认的实际持仓数量
        /// </summary>
        public int StockChooseHoldAmount
        {
            get
            {
                return GetValue<int>(() => StockChooseHoldAmount);
            }

            set
            {
                SetValue<int>(() => StockChooseHoldAmount, value);
            }
        }

        /// <summary>
        /// 可用数量
        /// </summary>
        public string AvailableAmount
        {
            // Text, whereas FreeHoldAmount is an int, so comparing the two needs a parse.
            get { return GetValue<string>(() => AvailableAmount); }
            set { SetValue<string>(() => AvailableAmount, value); }
        }

        /// <summary>
        /// 开仓均价
        /// </summary>
        public string OpenPositionAveragePrice
        {
            get { return GetValue<string>(() => OpenPositionAveragePrice); }
            set { SetValue<string>(() => OpenPositionAveragePrice, value); }
        }

        /// <summary>
        /// 前一天结算价
        /// </summary>
        public string PreSquarePrice
        {
            get { return GetValue<string>(() => PreSquarePrice); }
            set { SetValue<string>(() => PreSquarePrice, value); }
        }

        /// <summary>
        /// 行权价
        /// </summary>
        public string StrikePrice 
        {
            get { return GetValue<string>(() => StrikePrice); }
            set { SetValue<string>(() => StrikePrice, value); }
        } 

        /// <summary>
        /// 期权类型
        /// </summary>
        public string OptionType
        {
            get { return GetValue<string>(() => OptionType); }
            set { SetValue<string>(() => OptionType, value); }
        }

        /// <summary>
        /// 卖一价
        /// </summary>
        public string SellOnePrice
        {
            get { return GetValue<string>(() => SellOnePrice); }
            set { SetValue<string>(() => SellOnePrice, value); }
        }

        /// <summary>
        /// 买一价
        /// </summary>
        public string BuyOnePrice
        {
            get { return GetValue<string>(() => BuyOnePrice); }
            set { SetValue<string>(() => BuyOnePrice, value); }
        }

        /// <summary>
        /// 模型类型0:BSM模型，1：二叉树
        /// </summary>
        public int ModelType
        {
            // Nothing in this property restricts the value to 0 or 1.
            get { return GetValue<int>(() => ModelType); }
            set { SetValue<int>(() => ModelType, value); }
        }

        /// <summary>
        /// 高亮行标识
        /// </summary>
        public bool HighLightRow
        {
            // Highlight and selection are separate flags, so a row can be highlighted without
            // being selected and the other way round.
            get { return GetValue<bool>(() => HighLightRow); }
            set { SetValue<bool>(() => HighLightRow, value); }
        }

        /// <summary>
        /// 选中的行标识
        /// </summary>
        public bool SelectedRow
        {
            get { return GetValue<bool>(() => SelectedRow); }
            set { SetValue<bool>(() => SelectedRow, value); }
        }

        /// <summary>
        /// 按钮是否隐藏
        /// </summary>
        public bool CollapsedButton
        {
            get { return GetValue<bool>(() => CollapsedButton); }
            set { SetValue<bool>(() => CollapsedButton, value); }
        }

        /// <summary>
        /// 记录是空白行
        /// </summary>
        public bool IsBlankRow
        {
            // Independent of IsTotalRow; the class does not stop a row from carrying both flags.
            get { return GetValue<bool>(() => IsBlankRow); }
            set { SetValue<bool>(() => IsBlankRow, value); }
        }

        /// <summary>
        /// 操作按钮文本
        /// </summary>
        public string OperatorButtonText { get { return GetValue<string>(() => OperatorButtonText); } set { SetValue<string>(() => OperatorButtonText, value); } }

    }
}

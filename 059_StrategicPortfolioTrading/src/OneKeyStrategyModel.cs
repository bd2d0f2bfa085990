namespace StrategicPortfolioTrading
{
    /// <summary>
    /// 一键策略行情模型
    /// </summary>
    public class OneKeyStrategyModel : StrategicBuildModel
    {
        /// <summary>
        /// These backing fields are not used by the properties, which keep their values through
        /// GetValue/SetValue.
        /// </summary>
        public double orderTotalAmount;
        public bool isCheck;
        public string entrustToken;

        public double OrderTotalAmount {
            get {
                return GetValue(() => OrderTotalAmount);
            }
            set {
                SetValue(() => OrderTotalAmount, value);
            }
        }
        /// <summary>
        /// This is bound to a row check box, and changes raise notifications so the selection can
        /// be read back from the collection.
        /// </summary>
        public bool IsCheck {
            get {
                return GetValue(() => IsCheck);
            }
            set {
                SetValue(() => IsCheck, value);
            }
        }
        public string EntrustToken {
            get {
                return GetValue(() => EntrustToken);
            }
            set {
                SetValue(() => EntrustToken, value);
            }
        }
        /// <summary>
        /// StockType and FrozenHold are kept as text with no backing fields. Their values exist
        /// only in the base class's property store.
        /// </summary>
        public string StockType {
            get {
                return GetValue(() => StockType);
            }
            set {
                SetValue(() => StockType, value);
            }
        }
        public string FrozenHold {
            get {
                return GetValue(() => FrozenHold);
            }
            set {
                SetValue(() => FrozenHold, value);
            }
        }
    }
}

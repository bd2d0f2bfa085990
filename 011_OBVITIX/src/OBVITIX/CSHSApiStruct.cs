/*
 * Plain data holders for a trading API: each class is a set of private fields exposed through
 * get/set properties, with no constructors, validation or derived values. Request classes carry
 * query keys such as exchange, instrument or an order number. The matching response or record
 * class repeats those keys under the same names and types, then adds the account and result
 * figures. Identifiers and text are strings, quantities and money are doubles, times and dates are
 * ints, and each one-character code is a char whose accessors are marked to marshal as a 2-byte
 * unsigned integer. Instances share no state and need no call order; unset members keep the
 * language defaults of null, 0 and '\0'.
 */
using System.Runtime.InteropServices;

namespace OBVITIX
{
	/// <summary>
	/// 委托组合操作信息
	/// </summary>
	public class CSHSRspCombActionInsertField
	{
		/// <summary>
		/// 资金账户代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// One reported combination action: identifiers as strings, the volume as a double, the
		/// time as an int and four one-character codes as chars. Every string starts as null until
		/// set, so a reader should null-check any identifier the sender may leave out.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 组合委托编号
		/// </summary>
		private string m_CombOrderSysID;
		public string CombOrderSysID
		{
			get
			{
				return m_CombOrderSysID;
			}
			set
			{
				m_CombOrderSysID=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 组合策略代码
		/// </summary>
		private string m_CombStrategyID;
		public string CombStrategyID
		{
			get
			{
				return m_CombStrategyID;
			}
			set
			{
				m_CombStrategyID=value;
			}
		}

		/// <summary>
		/// 组合持仓编号
		/// </summary>
		private string m_CombPositionID;
		public string CombPositionID
		{
			get
			{
				return m_CombPositionID;
			}
			set
			{
				m_CombPositionID=value;
			}
		}

		/// <summary>
		/// 买卖标志 参见CSHSDirectionTypeType
		/// </summary>
		private char m_CombDirection;
		/// <summary>
		/// The getter's return value and the setter's parameter are both marked UnmanagedType.U2.
		/// When the accessor is called through interop, the char therefore crosses as a 16-bit
		/// unsigned integer and keeps its whole UTF-16 code unit. Inside managed code the
		/// attributes change nothing, and the property is a plain field read or write. Every char
		/// property below repeats this pattern.
		/// </summary>
		public char CombDirection {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_CombDirection;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_CombDirection = value;
			}
		}

		/// <summary>
		/// 委托数量
		/// </summary>
		private double m_OrderVolume;
		/// <summary>
		/// Stored as a double with no range check, so a fractional, negative or NaN volume is kept
		/// exactly as given; callers comparing volumes should not assume whole numbers.
		/// </summary>
		public double OrderVolume
		{
			get
			{
				return m_OrderVolume;
			}
			set
			{
				m_OrderVolume=value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 委托状态 参见CSHSOrderStatusType
		/// </summary>
		private char m_OrderStatus;
		/// <summary>
		/// A single char snapshot of the status with no history kept. A newer status replaces the
		/// old one only when the caller overwrites this same object.
		/// </summary>
		public char OrderStatus {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderStatus;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderStatus = value;
			}
		}

		/// <summary>
		/// 委托时间HHMMSS
		/// </summary>
		private int m_InsertTime;
		/// <summary>
		/// Packing the time into an int drops leading zeros, so 09:30:15 is stored as 93015. Hours
		/// are value / 10000 (9), minutes are (value / 100) % 100 (30) and seconds are value % 100
		/// (15). A string parse that assumes six digits would misread any time before 10:00.
		/// </summary>
		public int InsertTime
		{
			get
			{
				return m_InsertTime;
			}
			set
			{
				m_InsertTime=value;
			}
		}

		/// <summary>
		/// 组合开平 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		/// <summary>
		/// Sits beside CombDirection with the same char type and marshaling, but the two are
		/// independent fields; setting one never changes the other.
		/// </summary>
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

	};

	/// <summary>
	/// 查询最大报单数量请求
	/// </summary>
	public class CSHSReqQueryMaxOrderVolumeField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Request side of a maximum-order-volume query. All seven properties here reappear with
		/// the same names, order and types on CSHSRspQueryMaxOrderVolumeField, so values can be
		/// copied across member by member, and a reply can be matched to its query by comparing
		/// them.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 组合策略代码
		/// </summary>
		private string m_OrderCommand;
		/// <summary>
		/// A plain string with no format check; null is accepted and is what an unset instance
		/// holds.
		/// </summary>
		public string OrderCommand
		{
			get
			{
				return m_OrderCommand;
			}
			set
			{
				m_OrderCommand=value;
			}
		}

		/// <summary>
		/// 买卖方向 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		/// <summary>
		/// An unset instance yields '\0' (code 0), which crosses the marshaller as the number 0 and
		/// cannot be confused with any printable code a caller sets.
		/// </summary>
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

		/// <summary>
		/// 开平标志 参见CSHSOffsetFlagType
		/// </summary>
		private char m_OffsetFlag;
		public char OffsetFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OffsetFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OffsetFlag = value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 报单价格
		/// </summary>
		private double m_OrderPrice;
		/// <summary>
		/// A double price with no rounding or tick alignment here; the value the caller sets is the
		/// value stored.
		/// </summary>
		public double OrderPrice
		{
			get
			{
				return m_OrderPrice;
			}
			set
			{
				m_OrderPrice=value;
			}
		}

	};

	/// <summary>
	/// 查询最大报单数量响应
	/// </summary>
	public class CSHSRspQueryMaxOrderVolumeField
	{
		/// <summary>
		/// 资金账号代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// Reply to the query above: it adds AccountID, MaxOrderVolume and MaxOrderVolumeUnit, then
		/// repeats the seven request properties in the same order and with the same types.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 最大报单数量
		/// </summary>
		private double m_MaxOrderVolume;
		/// <summary>
		/// MaxOrderVolume and MaxOrderVolumeUnit are two separate doubles that this class never
		/// relates. Because 0.0 is also the field default, a reported zero cannot be told apart
		/// from a value that was never filled in.
		/// </summary>
		public double MaxOrderVolume
		{
			get
			{
				return m_MaxOrderVolume;
			}
			set
			{
				m_MaxOrderVolume=value;
			}
		}

		/// <summary>
		/// 标的合约可行权仓位
		/// </summary>
		private double m_MaxOrderVolumeUnit;
		public double MaxOrderVolumeUnit
		{
			get
			{
				return m_MaxOrderVolumeUnit;
			}
			set
			{
				m_MaxOrderVolumeUnit=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 组合策略代码
		/// </summary>
		private string m_OrderCommand;
		public string OrderCommand
		{
			get
			{
				return m_OrderCommand;
			}
			set
			{
				m_OrderCommand=value;
			}
		}

		/// <summary>
		/// 买卖方向 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

		/// <summary>
		/// 开平标志 参见CSHSOffsetFlagType
		/// </summary>
		private char m_OffsetFlag;
		public char OffsetFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OffsetFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OffsetFlag = value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 报单价格
		/// </summary>
		private double m_OrderPrice;
		public double OrderPrice
		{
			get
			{
				return m_OrderPrice;
			}
			set
			{
				m_OrderPrice=value;
			}
		}

	};

	/// <summary>
	/// 查询证券须锁定可用数量的可用仓位请求
	/// </summary>
	public class CSHSReqQryLockVolumeField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Three-member request; every property, by name and type, reappears on
		/// CSHSRspQryLockVolumeField after that class's AccountID.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 锁定类型 参见CSHSLockTypeType
		/// </summary>
		private char m_LockType;
		/// <summary>
		/// A char code marshaled as U2. The setter accepts any character, so restricting values is
		/// up to the caller.
		/// </summary>
		public char LockType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_LockType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_LockType = value;
			}
		}

	};

	/// <summary>
	/// 查询证券须锁定可用数量的可用仓位响应
	/// </summary>
	public class CSHSRspQryLockVolumeField
	{
		/// <summary>
		/// 资金账号代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// Echoes the request's three keys between the account and the single result,
		/// AvailablePositionVolume.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 锁定类型 参见CSHSLockTypeType
		/// </summary>
		private char m_LockType;
		public char LockType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_LockType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_LockType = value;
			}
		}

		/// <summary>
		/// 可用仓位数量
		/// </summary>
		private double m_AvailablePositionVolume;
		/// <summary>
		/// The only figure this reply returns. With a default of 0.0, an object never filled and
		/// one reporting no available position read the same.
		/// </summary>
		public double AvailablePositionVolume
		{
			get
			{
				return m_AvailablePositionVolume;
			}
			set
			{
				m_AvailablePositionVolume=value;
			}
		}

	};

	/// <summary>
	/// 查询标的合约可行权仓位数量的可用仓位请求
	/// </summary>
	public class CSHSReqQueryExerciseVolumeField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Two-string request. CSHSRspQueryExerciseVolumeField carries ExchangeID and InstrumentID
		/// under the same names and adds the account and one volume figure.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

	};

	/// <summary>
	/// 查询标的合约可行权仓位数量的可用仓位响应
	/// </summary>
	public class CSHSRspQueryExerciseVolumeField
	{
		/// <summary>
		/// 资金账户代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// Its MaxOrderVolumeUnit has the same name and type as the property on the
		/// maximum-order-volume reply, so code can read both classes alike by property name. The
		/// two classes share no base type or interface beyond object.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 标的合约可行权仓位
		/// </summary>
		private double m_MaxOrderVolumeUnit;
		public double MaxOrderVolumeUnit
		{
			get
			{
				return m_MaxOrderVolumeUnit;
			}
			set
			{
				m_MaxOrderVolumeUnit=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

	};

	/// <summary>
	/// 请求查询投资者持仓
	/// </summary>
	public class CSHSReqQryPositionField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Position query keyed by exchange and instrument; nothing here stops either key from
		/// being left null.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

	};

	/// <summary>
	/// 响应查询投资者持仓
	/// </summary>
	public class CSHSRspQryPositionField
	{
		/// <summary>
		/// 资金账号代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// One position row: the request's ExchangeID and InstrumentID, then direction and hedge
		/// codes, then a long run of volume and money doubles. The class does not override Equals,
		/// so two rows with identical values are still unequal under Equals and ==, and
		/// deduplication has to compare properties explicitly.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 买卖方向 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 昨仓
		/// </summary>
		private double m_YdPositionVolume;
		/// <summary>
		/// YdPositionVolume, PositionVolume and TodayPositionVolume are independent fields, and
		/// setting one never recomputes the others. A relation such as 30 yesterday + 20 today = 50
		/// total is not kept here; whoever fills the object has to supply all three consistent
		/// values.
		/// </summary>
		public double YdPositionVolume
		{
			get
			{
				return m_YdPositionVolume;
			}
			set
			{
				m_YdPositionVolume=value;
			}
		}

		/// <summary>
		/// 总持仓
		/// </summary>
		private double m_PositionVolume;
		public double PositionVolume
		{
			get
			{
				return m_PositionVolume;
			}
			set
			{
				m_PositionVolume=value;
			}
		}

		/// <summary>
		/// 今日持仓
		/// </summary>
		private double m_TodayPositionVolume;
		public double TodayPositionVolume
		{
			get
			{
				return m_TodayPositionVolume;
			}
			set
			{
				m_TodayPositionVolume=value;
			}
		}

		/// <summary>
		/// 可平仓量
		/// </summary>
		private double m_AvailablePositionVolume;
		/// <summary>
		/// Not derived from the frozen volumes further down; like every figure in the row, it is
		/// stored exactly as set.
		/// </summary>
		public double AvailablePositionVolume
		{
			get
			{
				return m_AvailablePositionVolume;
			}
			set
			{
				m_AvailablePositionVolume=value;
			}
		}

		/// <summary>
		/// 可平今量
		/// </summary>
		private double m_TodayAvailablePositionVolume;
		public double TodayAvailablePositionVolume
		{
			get
			{
				return m_TodayAvailablePositionVolume;
			}
			set
			{
				m_TodayAvailablePositionVolume=value;
			}
		}

		/// <summary>
		/// 持仓保证金
		/// </summary>
		private double m_PositionMargin;
		public double PositionMargin
		{
			get
			{
				return m_PositionMargin;
			}
			set
			{
				m_PositionMargin=value;
			}
		}

		/// <summary>
		/// 持仓权利金总额
		/// </summary>
		private double m_Premium;
		public double Premium
		{
			get
			{
				return m_Premium;
			}
			set
			{
				m_Premium=value;
			}
		}

		/// <summary>
		/// 持仓手续费总额
		/// </summary>
		private double m_Commission;
		public double Commission
		{
			get
			{
				return m_Commission;
			}
			set
			{
				m_Commission=value;
			}
		}

		/// <summary>
		/// 开仓冻结量
		/// </summary>
		private double m_OpenFrozenVolume;
		public double OpenFrozenVolume
		{
			get
			{
				return m_OpenFrozenVolume;
			}
			set
			{
				m_OpenFrozenVolume=value;
			}
		}

		/// <summary>
		/// 平仓冻结量
		/// </summary>
		private double m_CloseFrozenVolume;
		public double CloseFrozenVolume
		{
			get
			{
				return m_CloseFrozenVolume;
			}
			set
			{
				m_CloseFrozenVolume=value;
			}
		}

		/// <summary>
		/// 期权标的组合锁定的数量
		/// </summary>
		private double m_CombVolume;
		public double CombVolume
		{
			get
			{
				return m_CombVolume;
			}
			set
			{
				m_CombVolume=value;
			}
		}

		/// <summary>
		/// 行权冻结量
		/// </summary>
		private double m_ExerciseFrozenVolume;
		public double ExerciseFrozenVolume
		{
			get
			{
				return m_ExerciseFrozenVolume;
			}
			set
			{
				m_ExerciseFrozenVolume=value;
			}
		}

		/// <summary>
		/// 冻结的保证金
		/// </summary>
		private double m_FrozenMargin;
		/// <summary>
		/// The frozen margin, exercise margin, premium and commission figures are separate doubles
		/// with no link to the non-frozen figures above.
		/// </summary>
		public double FrozenMargin
		{
			get
			{
				return m_FrozenMargin;
			}
			set
			{
				m_FrozenMargin=value;
			}
		}

		/// <summary>
		/// 行权冻结保证金
		/// </summary>
		private double m_ExerciseFrozenMargin;
		public double ExerciseFrozenMargin
		{
			get
			{
				return m_ExerciseFrozenMargin;
			}
			set
			{
				m_ExerciseFrozenMargin=value;
			}
		}

		/// <summary>
		/// 冻结的权利金
		/// </summary>
		private double m_FrozenPremium;
		public double FrozenPremium
		{
			get
			{
				return m_FrozenPremium;
			}
			set
			{
				m_FrozenPremium=value;
			}
		}

		/// <summary>
		/// 冻结的手续费
		/// </summary>
		private double m_FrozenCommission;
		public double FrozenCommission
		{
			get
			{
				return m_FrozenCommission;
			}
			set
			{
				m_FrozenCommission=value;
			}
		}

		/// <summary>
		/// 开仓量
		/// </summary>
		private double m_OpenVolume;
		public double OpenVolume
		{
			get
			{
				return m_OpenVolume;
			}
			set
			{
				m_OpenVolume=value;
			}
		}

		/// <summary>
		/// 平仓量
		/// </summary>
		private double m_CloseVolume;
		public double CloseVolume
		{
			get
			{
				return m_CloseVolume;
			}
			set
			{
				m_CloseVolume=value;
			}
		}

		/// <summary>
		/// 开仓金额
		/// </summary>
		private double m_OpenBalance;
		public double OpenBalance
		{
			get
			{
				return m_OpenBalance;
			}
			set
			{
				m_OpenBalance=value;
			}
		}

		/// <summary>
		/// 平仓金额
		/// </summary>
		private double m_CloseBalance;
		public double CloseBalance
		{
			get
			{
				return m_CloseBalance;
			}
			set
			{
				m_CloseBalance=value;
			}
		}

		/// <summary>
		/// 开仓成本
		/// </summary>
		private double m_OpenCost;
		public double OpenCost
		{
			get
			{
				return m_OpenCost;
			}
			set
			{
				m_OpenCost=value;
			}
		}

		/// <summary>
		/// 持仓均价
		/// </summary>
		private double m_PositionAveragePrice;
		/// <summary>
		/// Not computed from PositionCost and PositionVolume here. Code that divides them itself
		/// must guard against a zero volume: double division then gives Infinity, or NaN for 0/0,
		/// rather than throwing.
		/// </summary>
		public double PositionAveragePrice
		{
			get
			{
				return m_PositionAveragePrice;
			}
			set
			{
				m_PositionAveragePrice=value;
			}
		}

		/// <summary>
		/// 持仓成本
		/// </summary>
		private double m_PositionCost;
		public double PositionCost
		{
			get
			{
				return m_PositionCost;
			}
			set
			{
				m_PositionCost=value;
			}
		}

		/// <summary>
		/// 持仓盈亏
		/// </summary>
		private double m_PositionProfit;
		public double PositionProfit
		{
			get
			{
				return m_PositionProfit;
			}
			set
			{
				m_PositionProfit=value;
			}
		}

		/// <summary>
		/// 平仓盈亏
		/// </summary>
		private double m_CloseProfit;
		public double CloseProfit
		{
			get
			{
				return m_CloseProfit;
			}
			set
			{
				m_CloseProfit=value;
			}
		}

		/// <summary>
		/// 期权市值
		/// </summary>
		private double m_OptionsMarketValue;
		public double OptionsMarketValue
		{
			get
			{
				return m_OptionsMarketValue;
			}
			set
			{
				m_OptionsMarketValue=value;
			}
		}

		/// <summary>
		/// 股票期权的标的合约代码
		/// </summary>
		private string m_UnderlyingInstrID;
		/// <summary>
		/// Last member of the row; as a string it defaults to null, so readers should allow for it
		/// being unset.
		/// </summary>
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

	};

	/// <summary>
	/// 请求查询资金账户
	/// </summary>
	public class CSHSReqQryTradingAccountField
	{
	};

	/// <summary>
	/// 查询资金账户响应
	/// </summary>
	public class CSHSRspQryTradingAccountField
	{
		/// <summary>
		/// 资金账户代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// Account snapshot that shares its name pattern with CSHSReqQryTradingAccountField. That
		/// request has no members at all, so it carries no filter and this reply echoes none; every
		/// figure after AccountID is a separate double.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 上次结算准备金
		/// </summary>
		private double m_YdBalance;
		public double YdBalance
		{
			get
			{
				return m_YdBalance;
			}
			set
			{
				m_YdBalance=value;
			}
		}

		/// <summary>
		/// 上日持仓保证金
		/// </summary>
		private double m_YdPositionMargin;
		public double YdPositionMargin
		{
			get
			{
				return m_YdPositionMargin;
			}
			set
			{
				m_YdPositionMargin=value;
			}
		}

		/// <summary>
		/// 上日权益
		/// </summary>
		private double m_YdFundEquity;
		public double YdFundEquity
		{
			get
			{
				return m_YdFundEquity;
			}
			set
			{
				m_YdFundEquity=value;
			}
		}

		/// <summary>
		/// 资金权益
		/// </summary>
		private double m_FundEquity;
		public double FundEquity
		{
			get
			{
				return m_FundEquity;
			}
			set
			{
				m_FundEquity=value;
			}
		}

		/// <summary>
		/// 期权市值(负数表示卖方市值)
		/// </summary>
		private double m_OptionsMarketValue;
		public double OptionsMarketValue
		{
			get
			{
				return m_OptionsMarketValue;
			}
			set
			{
				m_OptionsMarketValue=value;
			}
		}

		/// <summary>
		/// 客户权益
		/// </summary>
		private double m_Equity;
		/// <summary>
		/// Equity, FundEquity and the balances are not derived from one another in this class; for
		/// example, setting Deposit to 1000 leaves AvailableBalance and Equity unchanged.
		/// </summary>
		public double Equity
		{
			get
			{
				return m_Equity;
			}
			set
			{
				m_Equity=value;
			}
		}

		/// <summary>
		/// 可用资金
		/// </summary>
		private double m_AvailableBalance;
		public double AvailableBalance
		{
			get
			{
				return m_AvailableBalance;
			}
			set
			{
				m_AvailableBalance=value;
			}
		}

		/// <summary>
		/// 可取资金
		/// </summary>
		private double m_WithdrawBalance;
		public double WithdrawBalance
		{
			get
			{
				return m_WithdrawBalance;
			}
			set
			{
				m_WithdrawBalance=value;
			}
		}

		/// <summary>
		/// 保证金
		/// </summary>
		private double m_Margin;
		public double Margin
		{
			get
			{
				return m_Margin;
			}
			set
			{
				m_Margin=value;
			}
		}

		/// <summary>
		/// 冻结的保证金(额外保证金、做市商备兑冻结保证金之和)
		/// </summary>
		private double m_FrozenMargin;
		public double FrozenMargin
		{
			get
			{
				return m_FrozenMargin;
			}
			set
			{
				m_FrozenMargin=value;
			}
		}

		/// <summary>
		/// 行权冻结保证金
		/// </summary>
		private double m_ExerciseFrozenMargin;
		public double ExerciseFrozenMargin
		{
			get
			{
				return m_ExerciseFrozenMargin;
			}
			set
			{
				m_ExerciseFrozenMargin=value;
			}
		}

		/// <summary>
		/// 风险度
		/// </summary>
		private double m_RiskDegree;
		/// <summary>
		/// No scale is applied: 0.85 is stored and returned as 0.85, and any percentage formatting
		/// is left to the reader.
		/// </summary>
		public double RiskDegree
		{
			get
			{
				return m_RiskDegree;
			}
			set
			{
				m_RiskDegree=value;
			}
		}

		/// <summary>
		/// 冻结权利金
		/// </summary>
		private double m_Premium;
		public double Premium
		{
			get
			{
				return m_Premium;
			}
			set
			{
				m_Premium=value;
			}
		}

		/// <summary>
		/// 冻结权利金(包含先开后平委托权利金)
		/// </summary>
		private double m_FrozenPremium;
		public double FrozenPremium
		{
			get
			{
				return m_FrozenPremium;
			}
			set
			{
				m_FrozenPremium=value;
			}
		}

		/// <summary>
		/// 手续费
		/// </summary>
		private double m_Commission;
		public double Commission
		{
			get
			{
				return m_Commission;
			}
			set
			{
				m_Commission=value;
			}
		}

		/// <summary>
		/// 冻结手续费(包含先开后平委托手续费)
		/// </summary>
		private double m_FrozenCommission;
		public double FrozenCommission
		{
			get
			{
				return m_FrozenCommission;
			}
			set
			{
				m_FrozenCommission=value;
			}
		}

		/// <summary>
		/// 平仓盈亏
		/// </summary>
		private double m_CloseProfit;
		public double CloseProfit
		{
			get
			{
				return m_CloseProfit;
			}
			set
			{
				m_CloseProfit=value;
			}
		}

		/// <summary>
		/// 持仓盈亏
		/// </summary>
		private double m_PositionProfit;
		public double PositionProfit
		{
			get
			{
				return m_PositionProfit;
			}
			set
			{
				m_PositionProfit=value;
			}
		}

		/// <summary>
		/// 平仓盈亏(逐日盯市)
		/// </summary>
		private double m_CloseProfitByDate;
		public double CloseProfitByDate
		{
			get
			{
				return m_CloseProfitByDate;
			}
			set
			{
				m_CloseProfitByDate=value;
			}
		}

		/// <summary>
		/// 持仓盈亏(逐日盯市)
		/// </summary>
		private double m_PositionProfitByDate;
		public double PositionProfitByDate
		{
			get
			{
				return m_PositionProfitByDate;
			}
			set
			{
				m_PositionProfitByDate=value;
			}
		}

		/// <summary>
		/// 入金
		/// </summary>
		private double m_Deposit;
		public double Deposit
		{
			get
			{
				return m_Deposit;
			}
			set
			{
				m_Deposit=value;
			}
		}

		/// <summary>
		/// 出金
		/// </summary>
		private double m_Withdraw;
		/// <summary>
		/// Deposit and Withdraw are stored as given, and the class fixes no sign for Withdraw, so a
		/// net flow computed from the two depends on the sign the sender uses.
		/// </summary>
		public double Withdraw
		{
			get
			{
				return m_Withdraw;
			}
			set
			{
				m_Withdraw=value;
			}
		}

		/// <summary>
		/// 质库金额
		/// </summary>
		private double m_FundMortgage;
		public double FundMortgage
		{
			get
			{
				return m_FundMortgage;
			}
			set
			{
				m_FundMortgage=value;
			}
		}

		/// <summary>
		/// 质押金额
		/// </summary>
		private double m_WarrantMortgage;
		public double WarrantMortgage
		{
			get
			{
				return m_WarrantMortgage;
			}
			set
			{
				m_WarrantMortgage=value;
			}
		}

		/// <summary>
		/// 冻结资金
		/// </summary>
		private double m_FrozenBalance;
		public double FrozenBalance
		{
			get
			{
				return m_FrozenBalance;
			}
			set
			{
				m_FrozenBalance=value;
			}
		}

		/// <summary>
		/// 解冻资金
		/// </summary>
		private double m_UnFrozenBalance;
		public double UnFrozenBalance
		{
			get
			{
				return m_UnFrozenBalance;
			}
			set
			{
				m_UnFrozenBalance=value;
			}
		}

		/// <summary>
		/// 币种代码 参见CSHSCurrencyIDType
		/// </summary>
		private char m_CurrencyID;
		/// <summary>
		/// The account currency is one char marshaled as U2 like the other flags, not a string, so
		/// a multi-letter currency name cannot be stored here.
		/// </summary>
		public char CurrencyID {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_CurrencyID;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_CurrencyID = value;
			}
		}

		/// <summary>
		/// 保值额度
		/// </summary>
		private double m_HedgeRiskDegree;
		public double HedgeRiskDegree
		{
			get
			{
				return m_HedgeRiskDegree;
			}
			set
			{
				m_HedgeRiskDegree=value;
			}
		}

	};

	/// <summary>
	/// 保证金监管查询委托请求
	/// </summary>
	public class CSHSReqQryOrderField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Order query keyed by exchange, instrument and OrderSysID; all three names exist on
		/// CSHSOrderField with the same string type.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 报单编号
		/// </summary>
		private string m_OrderSysID;
		public string OrderSysID
		{
			get
			{
				return m_OrderSysID;
			}
			set
			{
				m_OrderSysID=value;
			}
		}

	};

	/// <summary>
	/// 报单
	/// </summary>
	public class CSHSOrderField
	{
		/// <summary>
		/// 资金账号代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// One order record. Besides OrderSysID, it carries BrokerOrderID and a SessionID/OrderRef
		/// pair; all four also appear on CSHSTradeField with matching types, which lets a trade
		/// record be matched to an order record by value.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 报单编号
		/// </summary>
		private string m_OrderSysID;
		public string OrderSysID
		{
			get
			{
				return m_OrderSysID;
			}
			set
			{
				m_OrderSysID=value;
			}
		}

		/// <summary>
		/// 报单回报编号
		/// </summary>
		private string m_BrokerOrderID;
		public string BrokerOrderID
		{
			get
			{
				return m_BrokerOrderID;
			}
			set
			{
				m_BrokerOrderID=value;
			}
		}

		/// <summary>
		/// 会话编号
		/// </summary>
		private int m_SessionID;
		/// <summary>
		/// An int with default 0, so an order whose session was never set reports session 0; no
		/// range is checked.
		/// </summary>
		public int SessionID
		{
			get
			{
				return m_SessionID;
			}
			set
			{
				m_SessionID=value;
			}
		}

		/// <summary>
		/// CTP报单引用
		/// </summary>
		private string m_OrderRef;
		/// <summary>
		/// Held as a string, so references compare as text: "12" and "012" are different values.
		/// </summary>
		public string OrderRef
		{
			get
			{
				return m_OrderRef;
			}
			set
			{
				m_OrderRef=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 买卖方向 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

		/// <summary>
		/// 开平标志 参见CSHSOffsetFlagType
		/// </summary>
		private char m_OffsetFlag;
		public char OffsetFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OffsetFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OffsetFlag = value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 委托价格
		/// </summary>
		private double m_OrderPrice;
		public double OrderPrice
		{
			get
			{
				return m_OrderPrice;
			}
			set
			{
				m_OrderPrice=value;
			}
		}

		/// <summary>
		/// 委托数量
		/// </summary>
		private double m_OrderVolume;
		/// <summary>
		/// OrderVolume, TradeVolume and CancelVolume are stored separately, and nothing keeps
		/// TradeVolume + CancelVolume at or below OrderVolume. Values of 10, 4 and 3 are kept as
		/// given, and so would 10, 8 and 5 be.
		/// </summary>
		public double OrderVolume
		{
			get
			{
				return m_OrderVolume;
			}
			set
			{
				m_OrderVolume=value;
			}
		}

		/// <summary>
		/// 委托状态 参见CSHSOrderStatusType
		/// </summary>
		private char m_OrderStatus;
		public char OrderStatus {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderStatus;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderStatus = value;
			}
		}

		/// <summary>
		/// 今成交数量
		/// </summary>
		private double m_TradeVolume;
		public double TradeVolume
		{
			get
			{
				return m_TradeVolume;
			}
			set
			{
				m_TradeVolume=value;
			}
		}

		/// <summary>
		/// 撤单数量
		/// </summary>
		private double m_CancelVolume;
		public double CancelVolume
		{
			get
			{
				return m_CancelVolume;
			}
			set
			{
				m_CancelVolume=value;
			}
		}

		/// <summary>
		/// 委托均价
		/// </summary>
		private double m_TradePrice;
		/// <summary>
		/// Independent of OrderPrice; this class computes no average from trades and only stores
		/// what it is given.
		/// </summary>
		public double TradePrice
		{
			get
			{
				return m_TradePrice;
			}
			set
			{
				m_TradePrice=value;
			}
		}

		/// <summary>
		/// 交易日
		/// </summary>
		private int m_TradingDay;
		/// <summary>
		/// TradingDay and InsertDate are ints with no date type or check, and 0 is also what an
		/// unset field holds.
		/// </summary>
		public int TradingDay
		{
			get
			{
				return m_TradingDay;
			}
			set
			{
				m_TradingDay=value;
			}
		}

		/// <summary>
		/// 委托日期
		/// </summary>
		private int m_InsertDate;
		public int InsertDate
		{
			get
			{
				return m_InsertDate;
			}
			set
			{
				m_InsertDate=value;
			}
		}

		/// <summary>
		/// 委托时间HHMMSS
		/// </summary>
		private int m_InsertTime;
		public int InsertTime
		{
			get
			{
				return m_InsertTime;
			}
			set
			{
				m_InsertTime=value;
			}
		}

		/// <summary>
		/// 报单回报时间HHMMSS
		/// </summary>
		private int m_ReportTime;
		/// <summary>
		/// Same packed HHMMSS int as InsertTime, so comparing the two as plain ints orders them
		/// within one day; for example, 93015 &lt; 93102. Neither value carries a date, so ordering
		/// across days also needs InsertDate or TradingDay.
		/// </summary>
		public int ReportTime
		{
			get
			{
				return m_ReportTime;
			}
			set
			{
				m_ReportTime=value;
			}
		}

		/// <summary>
		/// 组合策略代码
		/// </summary>
		private string m_OrderCommand;
		public string OrderCommand
		{
			get
			{
				return m_OrderCommand;
			}
			set
			{
				m_OrderCommand=value;
			}
		}

		/// <summary>
		/// 最小成交数量
		/// </summary>
		private double m_MinVolume;
		public double MinVolume
		{
			get
			{
				return m_MinVolume;
			}
			set
			{
				m_MinVolume=value;
			}
		}

		/// <summary>
		/// 触发价格
		/// </summary>
		private double m_SpringPrice;
		/// <summary>
		/// A double with default 0.0, so an unset trigger price and a trigger price of zero look
		/// the same.
		/// </summary>
		public double SpringPrice
		{
			get
			{
				return m_SpringPrice;
			}
			set
			{
				m_SpringPrice=value;
			}
		}

		/// <summary>
		/// 换手标志
		/// </summary>
		private char m_SwapOrderFlag;
		/// <summary>
		/// Marshaled as U2 like the other char flags, and '\0' when never set.
		/// </summary>
		public char SwapOrderFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_SwapOrderFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_SwapOrderFlag = value;
			}
		}

		/// <summary>
		/// 强平原因
		/// </summary>
		private char m_ForceCloseReason;
		public char ForceCloseReason {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_ForceCloseReason;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_ForceCloseReason = value;
			}
		}

		/// <summary>
		/// 出错信息
		/// </summary>
		private string m_ErrorMsg;
		/// <summary>
		/// Free text that is null until set, so formatting code should not assume a non-null
		/// string.
		/// </summary>
		public string ErrorMsg
		{
			get
			{
				return m_ErrorMsg;
			}
			set
			{
				m_ErrorMsg=value;
			}
		}

		/// <summary>
		/// 标的合约
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 交易终端类型 参见CSHSDeviceIDType
		/// </summary>
		private char m_OrderSource;
		public char OrderSource {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderSource;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderSource = value;
			}
		}

	};

	/// <summary>
	/// 成交查询请求
	/// </summary>
	public class CSHSReqQryTradeField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Trade query filtered by exchange and instrument only; CSHSTradeField repeats both under
		/// the same names.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

	};

	/// <summary>
	/// 成交
	/// </summary>
	public class CSHSTradeField
	{
		/// <summary>
		/// 资金账户代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// One fill record. It repeats the order identifiers, and from OrderPrice onward it also
		/// holds order-level figures (price, volume, status) next to the fill-level TradeVolume and
		/// TradePrice.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 成交编号
		/// </summary>
		private string m_TradeID;
		public string TradeID
		{
			get
			{
				return m_TradeID;
			}
			set
			{
				m_TradeID=value;
			}
		}

		/// <summary>
		/// 报单编号
		/// </summary>
		private string m_OrderSysID;
		public string OrderSysID
		{
			get
			{
				return m_OrderSysID;
			}
			set
			{
				m_OrderSysID=value;
			}
		}

		/// <summary>
		/// 报单回报编号
		/// </summary>
		private string m_BrokerOrderID;
		public string BrokerOrderID
		{
			get
			{
				return m_BrokerOrderID;
			}
			set
			{
				m_BrokerOrderID=value;
			}
		}

		/// <summary>
		/// 会话编号
		/// </summary>
		private int m_SessionID;
		public int SessionID
		{
			get
			{
				return m_SessionID;
			}
			set
			{
				m_SessionID=value;
			}
		}

		/// <summary>
		/// CTP报单引用
		/// </summary>
		private string m_OrderRef;
		public string OrderRef
		{
			get
			{
				return m_OrderRef;
			}
			set
			{
				m_OrderRef=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 买卖方向 参见CSHSDirectionTypeType
		/// </summary>
		private char m_Direction;
		public char Direction {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_Direction;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_Direction = value;
			}
		}

		/// <summary>
		/// 开平标志 参见CSHSOffsetFlagType
		/// </summary>
		private char m_OffsetFlag;
		public char OffsetFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OffsetFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OffsetFlag = value;
			}
		}

		/// <summary>
		/// 投机套保类型 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 成交量
		/// </summary>
		private double m_TradeVolume;
		/// <summary>
		/// Held apart from TotalTradeVolume at the end of the class; the class never adds one into
		/// the other, so both must be set independently.
		/// </summary>
		public double TradeVolume
		{
			get
			{
				return m_TradeVolume;
			}
			set
			{
				m_TradeVolume=value;
			}
		}

		/// <summary>
		/// 成交价格
		/// </summary>
		private double m_TradePrice;
		public double TradePrice
		{
			get
			{
				return m_TradePrice;
			}
			set
			{
				m_TradePrice=value;
			}
		}

		/// <summary>
		/// 交易日
		/// </summary>
		private int m_TradingDay;
		public int TradingDay
		{
			get
			{
				return m_TradingDay;
			}
			set
			{
				m_TradingDay=value;
			}
		}

		/// <summary>
		/// 成交时间HHMMSS
		/// </summary>
		private int m_TradeTime;
		/// <summary>
		/// The same packed HHMMSS int as the order times: 14:05:09 is 140509, and 00:00:07 is just
		/// 7.
		/// </summary>
		public int TradeTime
		{
			get
			{
				return m_TradeTime;
			}
			set
			{
				m_TradeTime=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 委托价格
		/// </summary>
		private double m_OrderPrice;
		public double OrderPrice
		{
			get
			{
				return m_OrderPrice;
			}
			set
			{
				m_OrderPrice=value;
			}
		}

		/// <summary>
		/// 委托数量
		/// </summary>
		private double m_OrderVolume;
		public double OrderVolume
		{
			get
			{
				return m_OrderVolume;
			}
			set
			{
				m_OrderVolume=value;
			}
		}

		/// <summary>
		/// 委托状态 参见CSHSOrderStatusType
		/// </summary>
		private char m_OrderStatus;
		/// <summary>
		/// An order status copied into this trade object. It is a separate field from any
		/// CSHSOrderField instance, so updating an order object does not change it, and the reverse
		/// holds too.
		/// </summary>
		public char OrderStatus {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderStatus;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderStatus = value;
			}
		}

		/// <summary>
		/// 总成交数量
		/// </summary>
		private double m_TotalTradeVolume;
		public double TotalTradeVolume
		{
			get
			{
				return m_TotalTradeVolume;
			}
			set
			{
				m_TotalTradeVolume=value;
			}
		}

	};

	/// <summary>
	/// 交易员请求查询行权/弃权
	/// </summary>
	public class CSHSReqQryExerciseField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Exercise query keyed by exchange, instrument and ExerciseOrderSysID; all three match by
		/// name and type on CSHSExerciseField.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 行权/弃权编号
		/// </summary>
		private string m_ExerciseOrderSysID;
		public string ExerciseOrderSysID
		{
			get
			{
				return m_ExerciseOrderSysID;
			}
			set
			{
				m_ExerciseOrderSysID=value;
			}
		}

	};

	/// <summary>
	/// 交易员行权/弃权
	/// </summary>
	public class CSHSExerciseField
	{
		/// <summary>
		/// 账号代码
		/// </summary>
		private string m_AccountID;
		/// <summary>
		/// One exercise or abandonment record. Its SessionID plus ExerciseRef pair has the same
		/// shape (int plus string) as SessionID plus OrderRef on orders and trades.
		/// </summary>
		public string AccountID
		{
			get
			{
				return m_AccountID;
			}
			set
			{
				m_AccountID=value;
			}
		}

		/// <summary>
		/// 行权/弃权编号
		/// </summary>
		private string m_ExerciseOrderSysID;
		public string ExerciseOrderSysID
		{
			get
			{
				return m_ExerciseOrderSysID;
			}
			set
			{
				m_ExerciseOrderSysID=value;
			}
		}

		/// <summary>
		/// PB系统的会话编号
		/// </summary>
		private int m_SessionID;
		public int SessionID
		{
			get
			{
				return m_SessionID;
			}
			set
			{
				m_SessionID=value;
			}
		}

		/// <summary>
		/// CTP行权报单引用
		/// </summary>
		private string m_ExerciseRef;
		public string ExerciseRef
		{
			get
			{
				return m_ExerciseRef;
			}
			set
			{
				m_ExerciseRef=value;
			}
		}

		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 合约代码
		/// </summary>
		private string m_InstrumentID;
		public string InstrumentID
		{
			get
			{
				return m_InstrumentID;
			}
			set
			{
				m_InstrumentID=value;
			}
		}

		/// <summary>
		/// 投机套保标志 参见CSHSHedgeTypeType
		/// </summary>
		private char m_HedgeType;
		public char HedgeType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_HedgeType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_HedgeType = value;
			}
		}

		/// <summary>
		/// 行权类型 参见CSHSExerciseTypeType
		/// </summary>
		private char m_ExerciseType;
		public char ExerciseType {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_ExerciseType;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_ExerciseType = value;
			}
		}

		/// <summary>
		/// 行权/弃权数量
		/// </summary>
		private double m_OrderVolume;
		/// <summary>
		/// A double with no range check, like the order volumes.
		/// </summary>
		public double OrderVolume
		{
			get
			{
				return m_OrderVolume;
			}
			set
			{
				m_OrderVolume=value;
			}
		}

		/// <summary>
		/// 行权/弃权状态 参见CSHSOrderStatusType
		/// </summary>
		private char m_OrderStatus;
		public char OrderStatus {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderStatus;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderStatus = value;
			}
		}

		/// <summary>
		/// 日期
		/// </summary>
		private int m_InsertDate;
		public int InsertDate
		{
			get
			{
				return m_InsertDate;
			}
			set
			{
				m_InsertDate=value;
			}
		}

		/// <summary>
		/// 时间（报单时间）
		/// </summary>
		private int m_InsertTime;
		public int InsertTime
		{
			get
			{
				return m_InsertTime;
			}
			set
			{
				m_InsertTime=value;
			}
		}

		/// <summary>
		/// 出错信息
		/// </summary>
		private string m_ErrorMsg;
		public string ErrorMsg
		{
			get
			{
				return m_ErrorMsg;
			}
			set
			{
				m_ErrorMsg=value;
			}
		}

		/// <summary>
		/// 标的合约
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 交易终端类型 参见CSHSDeviceIDType
		/// </summary>
		private char m_OrderSource;
		public char OrderSource {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OrderSource;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OrderSource = value;
			}
		}

		/// <summary>
		/// 平仓标志 参见CSHSCloseFlagType
		/// </summary>
		private char m_CloseFlag;
		/// <summary>
		/// CloseFlag and OffsetFlag are separate char codes, and this class never sets one from the
		/// other.
		/// </summary>
		public char CloseFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_CloseFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_CloseFlag = value;
			}
		}

		/// <summary>
		/// 开平标志 参见CSHSOffsetFlagType
		/// </summary>
		private char m_OffsetFlag;
		public char OffsetFlag {
			[return : MarshalAsAttribute(UnmanagedType.U2)]
			get {
				return m_OffsetFlag;
			}
			[param : MarshalAsAttribute(UnmanagedType.U2)]
			set {
				m_OffsetFlag = value;
			}
		}

	};

	/// <summary>
	/// 交易员请求查询证券须锁定可用数量
	/// </summary>
	public class CSHSReqQryLockField
	{
		/// <summary>
		/// 交易所代码
		/// </summary>
		private string m_ExchangeID;
		/// <summary>
		/// Lock query keyed by exchange, UnderlyingInstrID and LockOrderSysID. Unlike
		/// CSHSReqQryLockVolumeField, it has no LockType but adds the lock order number.
		/// </summary>
		public string ExchangeID
		{
			get
			{
				return m_ExchangeID;
			}
			set
			{
				m_ExchangeID=value;
			}
		}

		/// <summary>
		/// 标的合约代码
		/// </summary>
		private string m_UnderlyingInstrID;
		public string UnderlyingInstrID
		{
			get
			{
				return m_UnderlyingInstrID;
			}
			set
			{
				m_UnderlyingInstrID=value;
			}
		}

		/// <summary>
		/// 证券须锁定可用数量编号
		/// </summary>
		private string m_LockOrderSysID;
		/// <summary>
		/// A string identifier with no format check; null means it was never set.
		/// </summary>
		public string LockOrderSysID
		{
			get
			{
				return m_LockOrderSysID;
			}
			set
			{
				m_LockOrderSysID=value;
			}
		}

	};
}

/*
 * Enums for state, filter, sync and instruction options. The first six carry IUVLanguageAttribute
 * keys from LanguageConstants for their display text. StateType, ExchangeStateType,
 * ProductStateType and ContractStateType share the values 0 未设置, 1 禁用 and 2 启用. FollowStateType
 * uses the same keys but has no unset value, so 禁用 is 0.
 */
using Prironor.Common;
using System.Windows.Controls;

namespace Prironor.Plugin.Trade.Model
{
	public	enum	StateType
	{
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_01)] 未设置 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_02)] 禁用 = 1,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_03)] 启用 = 2
	}	
	
	public	enum	FollowStateType
	{
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_02)] 禁用 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_03)] 启用 = 1
	}	
	
	public	enum	ExchangeStateType
	{
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_01)] 未设置 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_02)] 禁用 = 1,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_03)] 启用 = 2
	}	
	
	public	enum	ProductStateType
	{	
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_01)] 未设置 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_02)] 禁用 = 1,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_03)] 启用 = 2
	}	
	
	public	enum	ContractStateType
	{
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_01)] 未设置 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_02)] 禁用 = 1,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_03)] 启用 = 2
	}

	public	enum	ConditionFilterType
	{
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_05)] 全部 = 0,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_06)] 挂单 = 1,
		[IUVLanguageAttribute(LanguageConstants.STATE_TYPE_07)] 已触发 = 2
	}

    /// <summary>
    /// Plain int values 0 to 2 without language attributes, unlike the enums above.
    /// </summary>
    public enum FilterEntrustStatusType
    {
        All = 0,           //全部
        Pending = 1, //可撤
        Filled = 2   //完结
    }

    public enum SyncStateType
    {
        停止同步 = 0,
        正在同步 = 1
    }
      
    public enum FileStateType
    {
        停止监控 = 0,
        正在监控 = 1
    } 
	
	public	enum	OperationType
	{
		开始同步 = 0,
		停止同步 = 1
	}

    /// <summary>
    /// Every value except All is a character literal, so its number is the character code:
    /// PendingApproval is '1', which is 49, while All is 0. A status char compares directly against
    /// these values, but the int 1 does not.
    /// </summary>
    public enum FilterInstructStatus
    {
        All = 0,           //全部
        PendingApproval = '1',   //等待复核
        Canceled = '2',   //已撤销
        Approvaled = '3',   //已复核
        Rejected = '4',   //已退回
        Executing = '5',   //正在执行
        Finished = '6',   //已完成
    }

    public enum InstructOrderMode
    {
        InsertInstruct = 0, //直接发送
        InstructOrder = 1 //转为指令单
    }

    public enum InstructTimeCondition
    {
        Today = '0',           //当日有效
        LongDay = '1',   //长期有效
    }
}

using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 3005.期货五档快照请求
    /// </summary>
    public class Req3005
    { 
	    
	    public List<Req3005_1> prod_grp=  null  ; //产品组
	    
	    public Req3005(){
	    
	    prod_grp=  new List<Req3005_1>()  ;
	    }                    
    }
    /// <summary>
    ///  3005.期货五档快照请求 重复组
    /// </summary>
    public class Req3005_1
    { 
	    public uint data_timestamp=0  ; //数据时间戳
	    public string hq_type_code = ""  ; //行情类型代码
	    public string prod_code = ""  ; //产品代码                    
    }
    /// <summary>
    /// 3005.期货五档快照响应
    /// </summary>
    public class Rsp3005
    { 
	    
	    public List<Rsp3005_1> prod_grp=  null  ; //产品组
	    
	    public Rsp3005(){
	    
	    prod_grp=  new List<Rsp3005_1>()  ;
	    }                    
    }
 /// <summary>
 ///  3005.期货五档快照响应 重复组
 /// </summary>
    public  class Rsp3005_1
    { 
	    /// <summary>
	    /// The underlying group comes before the product code in this class, but each field is
	    /// still addressed by name, so the declaration order has no effect in this code.
	    /// </summary>
	    public List<Rsp3005_2> underlying_grp=  null  ; //标的物
	    
	    public string prod_code = ""  ; //产品代码
	    public string hq_type_code = ""  ; //行情类型代码
	    public string prod_name = ""  ; //产品英文简称
	    
	    public Rsp3005_1(){
	    
	    underlying_grp=  new List<Rsp3005_2>()  ;
	    }                    
    }
 /// <summary>
 ///  3005.期货五档快照响应 重复组
 /// </summary>
    public class Rsp3005_2
    { 
	    public uint data_timestamp=0  ; //数据时间戳
	            /// <summary>
	            /// This is a plain int rather than a cast literal like its neighbours; only 0 and 1
	            /// carry a meaning.
	            /// </summary>
	            public int business_direction = 0 ; //成交方向 0-B 1-S
            
            public long last_px = 0 ; //当前价
	    public ulong business_amount=0  ; //成交量
	    public uint business_no=0  ; //成交序号
	    public uint business_time=0  ; //成交时间
	    /// <summary>
	    /// When the status is 1 or 2, only the code and name are meaningful, so read the other
	    /// fields only when it is 0.
	    /// </summary>
	    public int record_status=0  ; //记录状态  0-正常状态 1-错误状态 2-正在刷新(如果是错误状态或者刷新中则只有code和name字段是有效的)
	    
	    public string trading_phase_code = ""  ; //当前交易状态类型码
	                    
    }
}

using System.Collections.Generic;

namespace Prironor.DataModel.Hq
{
    /// <summary>
    /// 3003.行情检验响应
    /// </summary>
    public class Rsp3003_1
    { 
	    public string prod_code = ""  ; //产品代码
	    public string hq_type_code = ""  ; //行情类型代码
	    public List<Rsp3003_2> transcation_grp=  null  ; //成交信息(重复)
	    
	    /// <summary>
	    /// Every repeat group is created empty in the constructor, so a reply with no trades leaves
	    /// an empty list rather than null and callers can iterate without a null check.
	    /// </summary>
	    public Rsp3003_1(){
	    
	    transcation_grp=  new List<Rsp3003_2>()  ;
	    }                    
    }
    /// <summary>
    ///  3003.行情检验响应 重复组
    /// </summary>
    public class Rsp3003_2
    { 
	    public uint business_time=0  ; //成交时间
	    /// <summary>
	    /// Price is an integer scaled by 10000: a stored 123450 means 12.345.
	    /// </summary>
	    public uint hq_px=0  ; //当前价，放大10000倍
	    public ulong business_amount=0  ; //成交量
	    public uint business_count=0  ; //成交笔数
	    public int business_direction=0  ; //买卖方向 0-买  1-卖
	    /// <summary>
	    /// Only the values 0 to 3 carry a meaning; any other number falls outside the listed trade
	    /// kinds.
	    /// </summary>
	    public int trans_kind=0  ; //成交类型  0-开 1-平 2-换  3-未知
                        
    }
    /// <summary>
    /// 3004.行情检验子类请求
    /// </summary>
    public class Req3004
    { 
	    
	    public List<Req3004_1> prod_grp=  null  ; //产品组
	    
	    /// <summary>
	    /// Each product group entry asks for its own slice of data, so one request can cover
	    /// several products with different dates and positions.
	    /// </summary>
	    public Req3004(){
	    
	    prod_grp=  new List<Req3004_1>()  ;
	    }                    
    }
    /// <summary>
    ///  3004.行情检验子类请求 重复组
    /// </summary>
    public class Req3004_1
    { 
	    public uint date=0  ; //日期
	    public uint start_pos=0  ; //起始位置
	    /// <summary>
	    /// search_direction is read together with start_pos: 0 walks forward from that position and
	    /// 1 walks backward.
	    /// </summary>
	    public byte search_direction=0  ; //查找方向 0-向前 1-向后
	    public uint data_count=0  ; //数据条数
	    public string hq_type_code = ""  ; //行情类型代码
	    public string prod_code = ""  ; //产品代码
    }
    /// <summary>
    /// 3004.行情检验子类响应
    /// </summary>
    public class Rsp3004
    { 
	    
	    public List<Rsp3004_1> prod_grp=  null  ; //产品组
	    
	    public Rsp3004(){
	    
	    prod_grp=  new List<Rsp3004_1>()  ;
	    }                    
    }
 /// <summary>
 ///  3004.行情检验子类响应 重复组
 /// </summary>
    public class Rsp3004_1
    { 
	    public string prod_code = ""  ; //产品代码
	    public string hq_type_code = ""  ; //行情类型代码
	    public List<Rsp3004_2> transcation_grp=  null  ; //成交信息(重复)
	    
	    public Rsp3004_1(){
	    
	    transcation_grp=  new List<Rsp3004_2>()  ;
	    }                    
    }
    /// <summary>
    ///  3004.行情检验子类响应 重复组
    /// </summary>
    public class Rsp3004_2
    { 
	    public uint business_time=0  ; //成交时间
	    /// <summary>
	    /// Same scaling as Rsp3003_2: divide by 10000 to get the displayed price.
	    /// </summary>
	    public uint hq_px=0  ; //当前价，放大10000倍
	    public ulong business_amount=0  ; //成交量
	    public uint business_count=0  ; //成交笔数
	    public int business_direction=0  ; //买卖方向 0-买  1-卖
	    public int trans_kind=0  ; //成交类型  0-开 1-平 2-换  3-未知                    
    }

}

using System.Collections.Generic;
namespace Prironor.DataModel.Hq
{
     /// <summary>
     /// 3006.期货委托队列推送请求
     /// </summary>
	public class Req3006
	{
		/// <summary>
		/// Groups here are built by field initialisers instead of constructors; the effect is the
		/// same, since a new object never holds a null list.
		/// </summary>
		public List<Req3006_1> prod_grp = new List<Req3006_1>(); //产品组
	}
    /// <summary>
    /// 3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Req3006_1
	{
		public string prod_code  = "";
		public string hq_type_code  = "";
	}

	public class Rsp3006
	{
		public List<Rsp3006_1> prod_grp = new List<Rsp3006_1>();
	}
    /// <summary>
    /// 3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Rsp3006_1
	{
		public string prod_code  = "";
		public string hq_type_code  = "";
		/// <summary>
		/// Bids and offers use separate element types that have identical shapes, so an element
		/// cannot be moved from one list to the other without copying its fields.
		/// </summary>
		public List<Rsp3006_2> bid_grp = new List<Rsp3006_2>();
		public List<Rsp3006_4> offer_grp = new List<Rsp3006_4>();
	}
    /// <summary>
    ///  3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Rsp3006_2
	{
		/// <summary>
		/// Each price level holds its own queue of order sizes in entrust_grp.
		/// </summary>
		public int spread_level=0  ; //价格档位
		public List<Rsp3006_3> entrust_grp = new List<Rsp3006_3>();
	}
    /// <summary>
    ///  3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Rsp3006_3
	{
		public uint entrust_amount=0 ; //委托量
	}
    /// <summary>
    ///  3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Rsp3006_4
	{
		public int spread_level=0 ; //价格档位
		public List<Rsp3006_5> entrust_grp = new List<Rsp3006_5>();
	}
    /// <summary>
    ///  3006.期货委托队列推送请求 重复组
    /// </summary>
	public class Rsp3006_5
	{
        public uint entrust_amount = 0 ; //委托量
    }
}

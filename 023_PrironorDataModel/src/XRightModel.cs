/*
 * Holds a rights setting. XRight carries a version, a total allowance and a list of Gateway
 * entries, each with a name, an allowed count, an address list and a white list. Both constructors
 * create their lists empty, so the lists are non-null until a caller sets them otherwise.
 */
using System;
using System.Collections.Generic;

namespace Prironor.DataModel
{
    //-------------权限相关 start-----------------------------------
    /// <summary>
    /// 一级Item
    /// </summary>
    public class Gateway
    {
        public String Name { get; set; }

        public int AllowCount { get; set; }

        public List<string> Addrs { get; set; }

        public List<string> WhiteList { get; set; }

        public Gateway()
        {
            this.Addrs = new List<string>();
            this.WhiteList = new List<string>();
        }
    }

    public class XRight
    {
        public int Version { get; set; }

        public int TotalAllow { get; set; }

        public List<Gateway> Gateways { get; set; }

        public XRight()
        {
            this.Gateways = new List<Gateway>();
        }
    }
    //-------------权限相关 end-----------------------------------
}

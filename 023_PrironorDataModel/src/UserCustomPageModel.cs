/*
 * Describes one user page of quotes. UserCombPageModel holds the account, source, page id, page
 * name and a list of SelfHqInfo entries, each with a code, exchange, display index and local id.
 * The constructor starts the list empty, so it is non-null until a caller replaces it.
 */
using System.Collections.Generic;

namespace Prironor.DataModel.Common
{
    public class UserCombPageModel
    {//用户自定义一整页的数据结构
        public string AccountID
        {
            get;
            set;
        }

        public string Source
        {
            get;
            set;
        }

        public long PageID
        {
            set;
            get;
        }

        public string PageName
        {
            set;
            get;
        }

        public List<SelfHqInfo> UserCustomHqInfos
        {
            set;
            get;
        }

        //构造函数
        public UserCombPageModel()
        {
            UserCustomHqInfos = new List<SelfHqInfo>();
        }
    }

    public class SelfHqInfo
    {
        public long LocalID
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        public string ExchangeType
        {
            get;
            set;
        }

        public int DisplayIndex
        {
            get;
            set;
        }
    }

}

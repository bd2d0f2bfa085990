/*
 * Serializable, checkable account entry holding login identity, server key, session id and
 * password.
 */
using System;

namespace Prironor.DataModel.Combine
{
    [Serializable()]
    public class CAccount
    {
        public bool IsCheck { get; set; }
        public string Account { get; set; }
        public string AccountName { get; set; }
        public string ServerKey { get; set; }
        public int SessionID { get; set; }
        public string PassWord { get; set; } //密码
    }
}

/*
 * Display-name overrides: SubUserBase shows the account ID and then the remark, or the account
 * name when the remark is blank; VirtualUserBase shows only the name.
 */
using System.Xml.Serialization;

namespace Prironor.DataModel.Common
{
    public class SubUserBase : UserBase
    {
        public override string GetBusiName()
        {
            if (string.IsNullOrWhiteSpace(Remark))
                return this.AccountID + " " + this.AccountName;
            else
                return this.AccountID + " " + this.Remark;
        }
    }

    public class VirtualUserBase : UserBase
    {
        public override string GetBusiName()
        {
            return AccountName;
        }
    }
}

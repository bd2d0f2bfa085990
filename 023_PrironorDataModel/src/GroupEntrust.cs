/*
 * Holds the fields of one group order as plain auto-properties: the GroupUser, contract code,
 * exchange, hedge, direction, offset, Weave_type, price, volume and an IsCmdServer flag. It checks
 * none of them.
 */
namespace Prironor.DataModel.Common
{
    public class GroupEntrust
    {
        public bool IsCmdServer
        {
            get;
            set;
        }

        public string Hedge
        {
            get;
            set;
        }

        public string Exchange
        {
            get;
            set;
        }

        public GroupUser GroupUser
        {
            get;
            set;
        }

        public string Code
        {
            get;
            set;
        }

        public string Direction
        {
            get;
            set;
        }

        public string Offset
        {
            get;
            set;
        }

        public int Volume
        {
            get;
            set;
        }

        public double Price
        {
            get;
            set;
        }

        public string Weave_type
        {
            get;
            set;
        }
    }
}

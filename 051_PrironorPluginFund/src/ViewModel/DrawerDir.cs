/*
 * Pairs a TransferType value with a text name for it. Both properties store and return whatever is
 * assigned, with no checks, and DirectionName is never derived from Direction, so a caller must
 * set both and keep them matched.
 */
using Prironor.Common.Utilities;

namespace Prironor.Plugin.Fund.ViewModel
{
    public class DrawerDir
    {
        private TransferType direction;
        private string directionName;

        public TransferType Direction
        {
            get
            {
                return direction;
            }
            set
            {
                direction = value;
            }
        }

        public string DirectionName
        {
            get
            {
                return directionName;
            }
            set
            {
                directionName = value;
            }
        }
    }
}

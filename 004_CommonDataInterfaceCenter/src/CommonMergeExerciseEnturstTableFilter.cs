/*
 * Bundles a page's merged exercise order rows with its Id and the handler that receives each
 * CommonMergeExerciseEntrustTable. GetMergeExerciseEntrustList returns this type.
 */
using System.Collections.Generic;
using Prironor.Business.Core;
using HSUCF.WPF.Core;
using Prironor.DataModel.Common;

namespace CommonDataInterfaceCenter
{
    public class CommonMergeExerciseEnturstTableFilter
    {
        public List<CommonMergeExerciseEntrustTable> EntrustTables;

        public string Id
        {
            get;
            set;
        }

        public CommonMergeExerciseEnturstTableReceivedHander EventName
        {
            get;
            set;
        }
    }
}

namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// Constants of the exercise-assignment and covered-short windows: string-table keys
    /// (read through ResourceUtility.LoadString), the log formats, the InstrumentID that marks a
    /// summary row and the two filters of the assignment list.
    /// </summary>
    internal static class PluginConst
    {
        // String-table keys.
        public const string CoveredShort_Plugin_S_ItemCount = "CoveredShort_Plugin_S_ItemCount";
        public const string CoveredShort_Plugin_S_TitleName = "CoveredShort_Plugin_S_TitleName";
        public const string ExeList_F_RecordTip = "ExeList_F_RecordTip";
        public const string ExeList_F_TitleName = "ExeList_F_TitleName";
        public const string Plugin_S_NoDataInfo = "Plugin_S_NoDataInfo";

        /// <summary>Log line for an error reply: {0} query name, {1} error number, {2} error text.</summary>
        public const string Plugin_S_ErrorInfo = "{0}: error {1}, {2}";

        /// <summary>Log line for a reply without rows: {0} query name, {1} message.</summary>
        public const string Plugin_S_ReturnInfo = "{0}: {1}";

        /// <summary>InstrumentID of the summary rows of the exercise-assignment list.</summary>
        public const string ExeList_F_All = "ALL";

        /// <summary>Filter of the assignment list: detail (exercise) rows only.</summary>
        public const string ExeList_B_Exe = "Exe";

        /// <summary>Filter of the assignment list: summary (assignment) rows only.</summary>
        public const string ExeList_B_Assign = "Assign";
    }
}

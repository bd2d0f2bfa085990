namespace Prironor.Plugin.Exercise
{
    /// <summary>
    /// String-table keys (ResourceUtility.LoadString) of the exercise screens: export messages and
    /// the headers of the exercise grid columns that UserChange shows or hides.
    /// </summary>
    internal static class Str
    {
        public const string IDS_Exercise_ExData_Error = "IDS_Exercise_ExData_Error";
        public const string IDS_Exercise_ExData_Sucess = "IDS_Exercise_ExData_Sucess";
        public const string IDS_Exercise_OpenProfile = "IDS_Exercise_OpenProfile";
        public const string IDS_Exercise_Time = "IDS_Exercise_Time";
        public const string IDS_Exercise_Foreground = "IDS_Exercise_Foreground";
        public const string IDS_Exercise_CapitalAccount = "IDS_Exercise_CapitalAccount";
        public const string IDS_Exercise_InsID = "IDS_Exercise_InsID";
    }
}

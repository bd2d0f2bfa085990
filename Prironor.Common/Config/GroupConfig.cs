using System;
using System.Collections.Generic;
using System.IO;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Common.Config
{
    /// <summary>
    /// The account groups of a main account (Config/Group_&lt;account&gt;.xml): name, split mode
    /// and the member accounts with their multipliers.
    /// </summary>
    public static class GroupConfig
    {
        private static string FilePath(string mainAccountId)
        {
            return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Config", "Group_" + mainAccountId + ".xml");
        }

        /// <summary>The saved groups; an empty list when none were saved or the file cannot be read.</summary>
        public static List<GroupUser> Load(string mainAccountId)
        {
            try
            {
                return Util.XmlSerializerLoad<List<GroupUser>>(FilePath(mainAccountId)) ?? new List<GroupUser>();
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "GroupConfig.Load " + mainAccountId);
                return new List<GroupUser>();
            }
        }

        public static void Save(string mainAccountId, List<GroupUser> groups)
        {
            try
            {
                Util.XmlSerializerSave(FilePath(mainAccountId), groups);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "GroupConfig.Save " + mainAccountId);
            }
        }
    }
}

/*
 * Plain settings holder grouping string settings, an enable flag and a server configuration; it
 * does no validation or loading.
 */
using HSUCF.WPF.MVVM.Configuration;
using System;

namespace Prironor.DataModel.Common
{
    public class HqType
    {
        public string Type { get; set; }
        public string Name { get; set; }
        public bool IsUse { get; set; }
        public string Dll { get; set; }
        public string Action { get; set; }
        public string FullName { get; set; }
        public string Parm { get; set; }

        /// <summary>
        /// Null unless assigned, since nothing here creates a ServerConfig.
        /// </summary>
        public ServerConfig Conf { get; set; }
    }
}

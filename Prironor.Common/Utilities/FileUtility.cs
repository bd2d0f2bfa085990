using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

namespace Prironor.Common.Utilities
{
    public static class FileUtility
    {
        /// <summary>Files of a folder whose names match the pattern (a regular expression); none when the folder is absent.</summary>
        public static IEnumerable<FileInfo> GetFiles(string path, string pattern, SearchOption option)
        {
            DirectoryInfo dir = new DirectoryInfo(path);
            if (!dir.Exists)
                return Enumerable.Empty<FileInfo>();
            Regex regex = new Regex(pattern, RegexOptions.IgnoreCase);
            return dir.GetFiles("*", option).Where(f => regex.IsMatch(f.Name)).ToList();
        }
    }
}

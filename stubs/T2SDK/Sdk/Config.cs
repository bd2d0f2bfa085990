// Stand-in for the T2 SDK (and its trading server): native-backed SDK not served here, no server reachable.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace hundsun.t2sdk
{
    /// <summary>
    /// Connection settings as sections of key/value pairs, loaded from and saved to an ini file.
    /// </summary>
    public class CT2Configinterface : IDisposable
    {
        private readonly Dictionary<string, Dictionary<string, string>> sections =
            new Dictionary<string, Dictionary<string, string>>(StringComparer.OrdinalIgnoreCase);

        public CT2Configinterface()
        {
        }

        public int SetString(string section, string key, string value)
        {
            lock (sections)
            {
                Dictionary<string, string> s;
                if (!sections.TryGetValue(section, out s))
                {
                    s = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                    sections[section] = s;
                }
                s[key] = value ?? "";
            }
            return 0;
        }

        public int SetInt(string section, string key, int value)
        {
            return SetString(section, key, value.ToString());
        }

        public string GetString(string section, string key, string defaultValue)
        {
            lock (sections)
            {
                Dictionary<string, string> s;
                string v;
                if (sections.TryGetValue(section, out s) && s.TryGetValue(key, out v))
                    return v;
            }
            return defaultValue;
        }

        public int GetInt(string section, string key, int defaultValue)
        {
            int v;
            return int.TryParse(GetString(section, key, null), out v) ? v : defaultValue;
        }

        /// <summary>
        /// Reads "[section]" and "key=value" lines; 0 on success, -1 when the file cannot be read.
        /// </summary>
        public int Load(string file)
        {
            if (string.IsNullOrEmpty(file) || !File.Exists(file))
                return -1;
            string section = "";
            foreach (var raw in File.ReadAllLines(file, Encoding.UTF8))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line[0] == ';' || line[0] == '#')
                    continue;
                if (line[0] == '[' && line.EndsWith("]"))
                {
                    section = line.Substring(1, line.Length - 2).Trim();
                    continue;
                }
                int eq = line.IndexOf('=');
                if (eq > 0)
                    SetString(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
            return 0;
        }

        public int Save(string file)
        {
            try
            {
                var sb = new StringBuilder();
                lock (sections)
                {
                    foreach (var s in sections)
                    {
                        sb.Append('[').Append(s.Key).Append(']').AppendLine();
                        foreach (var kv in s.Value)
                            sb.Append(kv.Key).Append('=').Append(kv.Value).AppendLine();
                        sb.AppendLine();
                    }
                }
                File.WriteAllText(file, sb.ToString(), Encoding.UTF8);
                return 0;
            }
            catch (IOException)
            {
                return -1;
            }
            catch (UnauthorizedAccessException)
            {
                return -1;
            }
        }

        public void Dispose()
        {
        }
    }
}

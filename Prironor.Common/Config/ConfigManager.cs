/*
 * Keeps one settings manager per process, built lazily from ClientConfig.xml beside the
 * executable, and hands out the groups of the single ClientConfig it loaded. Changes made through
 * those group properties stay in memory until Save writes the whole object back and raises
 * ConfigChangeNofity once for BizConfig and once for SystemConfig. Per-user files are separate:
 * LoadUserConfig and SaveUserConfig read and write them through the Util XML helpers, and resolve
 * relative names against the client settings file's folder. The remembered combination-leg
 * accounts are guarded by locking that list itself.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using Prironor.Common.Extend;
using Prironor.DataModel.Common;
using Prironor.Log;

namespace Prironor.Common.Config
{
    /// <summary>
    /// Entry to the program's settings: the server lists (Config/ServerConfig.xml), the client
    /// settings groups (Config/ClientConfig.xml) and per-user settings files in the Config folder.
    /// </summary>
    public class ConfigManager
    {
        public const string ClientConfigFile = "Config/ClientConfig.xml";

        private static ConfigManager instance;
        private static readonly object sync = new object();

        private readonly string configPath;
        private ClientConfig config;

        /// <summary>Raised after the settings were saved, once per changed group (BizConfig, SystemConfig).</summary>
        public event Action<object> ConfigChangeNofity;

        public static ConfigManager GetInstance()
        {
            if (instance == null)
            {
                // The null check is repeated inside the lock so that two threads racing on the
                // first call build only one manager.
                lock (sync)
                {
                    if (instance == null)
                        instance = new ConfigManager(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, ClientConfigFile));
                }
            }
            return instance;
        }

        /// <summary>Settings read from the given client settings file (defaults when it is missing).</summary>
        public ConfigManager(string clientConfigPath)
        {
            configPath = clientConfigPath;
            config = Load(clientConfigPath);
            // This runs after Load, so the back-reference is set on whichever object Load
            // returned, whether read from the file or a fresh default.
            config.SystemConfig.Owner = this;
        }

        /// <summary>
        /// This group comes from its own singleton, not from the client settings file, so Save does
        /// not write it.
        /// </summary>
        public ServerXmlConfig ServerXmlConfig { get { return ServerXmlConfig.GetInstance(); } }
        public SystemConfig SystemConfig { get { return config.SystemConfig; } }
        public BizConfig BizConfig { get { return config.BizConfig; } }
        public OptionIndexConfig OptionIndexConfig { get { return config.OptionIndexConfig; } }
        public StrategyConfig StrategyConfig { get { return config.StrategyConfig; } }
        public ProgramConfig ProgramConfig { get { return config.ProgramConfig; } }
        public AccountConfig AccountConfig { get { return config.AccountConfig; } }
        public FundConfig FundConfig { get { return config.FundConfig; } }
        public WithdrawTimerConfig WithdrawTimerConfig { get { return config.WithdrawTimerConfig; } }
        public WithdrawLimitConfig WithdrawLimitConfig { get { return config.WithdrawLimitConfig; } }
        public ActionOrderWarningConfig ActionOrderWarningConfig { get { return config.ActionOrderWarningConfig; } }
        public TradingTimeConfig TradingTimeConfig { get { return config.TradingTimeConfig; } }
        public SettingDataGridConfig SettingDataGridConfig { get { return config.SettingDataGridConfig; } }
        public HoldShortcutsConfig HoldShortcutsConfig { get { return config.HoldShortcutsConfig; } }
        public EntrustAmountConfig EntrustAmountConfig { get { return config.EntrustAmountConfig; } }

        /// <summary>The remembered leg accounts of a combination code.</summary>
        public List<CombCodeAccountConfigInfo> GetComAccountCod(string comCode)
        {
            // The same list object is locked by SetcomCodeinfo. ToList hands back a snapshot, so
            // callers can walk it outside the lock.
            lock (config.CombCodeAccounts)
            {
                return config.CombCodeAccounts.Where(p => p.ComCode == comCode).ToList();
            }
        }

        /// <summary>Remembers (a copy of) the account of one leg of a combination and saves the settings.</summary>
        public void SetcomCodeinfo(CombCodeAccountConfigInfo info)
        {
            lock (config.CombCodeAccounts)
            {
                // Removing before adding keeps at most one entry per (ComCode, Code) pair. Setting
                // leg "A" of combination "X" twice leaves a single entry holding the latest
                // account.
                config.CombCodeAccounts.RemoveAll(p => p.ComCode == info.ComCode && p.Code == info.Code);
                // A new object is stored, so later edits to the caller's instance do not change
                // the remembered entry.
                config.CombCodeAccounts.Add(new CombCodeAccountConfigInfo { ComCode = info.ComCode, Code = info.Code, FundAccount = info.FundAccount, Oporate = info.Oporate });
            }
            // Saving writes every settings group, not only this list, and fires the change
            // listeners.
            Save();
        }

        /// <summary>默认资金账号 (the account remembered in the client settings).</summary>
        public string AccountID
        {
            get { return config.AccountID; }
            set { config.AccountID = value; }
        }

        /// <summary>Whether a settings value stands for "all" (全部 / All) rather than one exchange, product or contract.</summary>
        public bool IsAllExsits(string value)
        {
            // Null, empty or blank values never count as "all".
            if (string.IsNullOrWhiteSpace(value))
                return false;
            value = value.Trim();
            // Item1 must match exactly after trimming, while Item2 ignores case. If Item2 were
            // "All", then " ALL " would count.
            return value == ConstDefine.AllField.Item1 || string.Equals(value, ConstDefine.AllField.Item2, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Writes the client settings back to their file and tells the listeners.</summary>
        public void Save()
        {
            try
            {
                // Creating the folder first lets the first save succeed when Config is missing.
                // File.Create truncates an existing file.
                Directory.CreateDirectory(Path.GetDirectoryName(configPath));
                using (FileStream fs = File.Create(configPath))
                {
                    new XmlSerializer(typeof(ClientConfig)).Serialize(fs, config);
                }
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ConfigManager.Save " + configPath);
            }
            // The listeners are told even when writing failed, since the catch above only logs the
            // error.
            ConfigChangeNofity?.Invoke(config.BizConfig);
            ConfigChangeNofity?.Invoke(config.SystemConfig);
        }

        /// <summary>A settings object kept in its own file of the Config folder; default(T) when absent or unreadable.</summary>
        public T LoadUserConfig<T>(string fileName)
        {
            try
            {
                return Util.XmlSerializerLoad<T>(UserConfigPath(fileName));
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ConfigManager.LoadUserConfig " + fileName);
                // For a class T this is null, the same result as a file that was never saved.
                return default(T);
            }
        }

        public void SaveUserConfig<T>(string fileName, T value)
        {
            try
            {
                Util.XmlSerializerSave(UserConfigPath(fileName), value);
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ConfigManager.SaveUserConfig " + fileName);
            }
        }

        private string UserConfigPath(string fileName)
        {
            // Rooted names are used as they are. "Layout.xml" becomes Layout.xml in the folder
            // that holds the client settings file.
            return Path.IsPathRooted(fileName) ? fileName : Path.Combine(Path.GetDirectoryName(configPath), fileName);
        }

        private static ClientConfig Load(string path)
        {
            try
            {
                if (File.Exists(path))
                {
                    using (FileStream fs = File.OpenRead(path))
                    {
                        // A null deserialization result still yields a default object.
                        return (ClientConfig)new XmlSerializer(typeof(ClientConfig)).Deserialize(fs) ?? new ClientConfig();
                    }
                }
                // A missing file is only a warning, and defaults follow below. Read errors also
                // end in defaults, so the manager always holds a settings object.
                NLogger.LogSysWarn("client config not found: " + path, "ConfigManager.Load");
            }
            catch (Exception ex)
            {
                NLogger.LogSysError(ex, "ConfigManager.Load " + path);
            }
            return new ClientConfig();
        }
    }
}

/*
 * Watches a source file's directory and re-raises that file's volume events to its own
 * subscribers. SetSourceFile points the FileSystemWatcher at the file's directory. It then
 * detaches the previous SourceFile's handlers, stops that file's reading and wires the new file's
 * Content_Changed to the watcher's Changed event. Finally it starts CSV reading and refresh. The
 * handlers on the watcher itself only log deletions and renames, while content changes are handled
 * by the SourceFile. BaseVolumeChanged and BaseVolumeRemoved pass the contract and volume straight
 * through.
 */
using HSUCF.WPF.Core;
using Prironor.DataModel.Hq.Rsponse;
using Prironor.Log;
using System.Collections.Concurrent;
using System.IO;

namespace Prironor.Plugin.Trade.Model
{
    public class FileWatcher : ObservableObject
    {
        public delegate void BaseVolumeChangedHandler(RspQryHQSnapshot contract, int baseVolume);
        public event BaseVolumeChangedHandler BaseVolumeChanged;
        public delegate void BaseVolumeRemovedHandler(RspQryHQSnapshot contract);
        public event BaseVolumeRemovedHandler BaseVolumeRemoved;

        private SourceFile _sourceFile;
        public SourceFile SourceFile
        {
            get { return _sourceFile; }
            set
            {
                _sourceFile = value;
                RaisePropertyChanged(() => SourceFile);
            }
        }

        private FileSystemWatcher _watcher;
        public FileSystemWatcher Watcher
        {
            get { return _watcher; }
        }

        public FileWatcher()
        {
            _watcher = new FileSystemWatcher();
        }

        /// <summary>
        /// When the directory is missing, this only logs an error and returns. The earlier path,
        /// handlers and raising state are left unchanged.
        /// </summary>
        public void SetWatcher(string watchDir)
        {
            if (!Directory.Exists(watchDir))
            {
                NLogger.LogSysError("监控目录" + watchDir + "不存在，设置监控目录失败", "");
                return;
            }
            _watcher.Path = watchDir;
            // Sets a 64 KB buffer. Only last-write changes in the top directory are reported, not
            // those in subdirectories.
            _watcher.InternalBufferSize = 1024 * 64;
            _watcher.IncludeSubdirectories = false;
            _watcher.NotifyFilter = NotifyFilters.LastWrite;
            // Removing before adding keeps repeated calls from attaching the same handlers twice.
            // Removing a handler that was never added is harmless.
            _watcher.Changed -= new FileSystemEventHandler(Watcher_Changed);
            _watcher.Renamed -= new RenamedEventHandler(Watcher_Renamed);
            _watcher.Deleted -= new FileSystemEventHandler(Watcher_Deleted);

            _watcher.Changed += new FileSystemEventHandler(Watcher_Changed);
            _watcher.Renamed += new RenamedEventHandler(Watcher_Renamed);
            _watcher.Deleted += new FileSystemEventHandler(Watcher_Deleted);
            _watcher.EnableRaisingEvents = true;
            NLogger.LogSysInfo("当前文件跟单监控目录：" + watchDir, "");
        }

        internal void SetSourceFile(SourceFile sourceFile)
        {
            SetWatcher(sourceFile.DirectoryName);
            if (SourceFile != null)
            {
                // A newly created delegate removes the earlier one because delegates compare equal
                // by target and method. The old file also stops reading before it is replaced.
                _watcher.Changed -= new FileSystemEventHandler(SourceFile.Content_Changed);
                SourceFile.BaseVolumeChanged -= SourceFile_BaseVolumeChanged;
                SourceFile.BaseVolumeRemoved -= SourceFile_BaseVolumeRemoved;
                SourceFile.StopRead();
            }

            SourceFile = sourceFile;
            // Handlers are attached before reading starts so that events raised by the first read
            // reach this object.
            SourceFile.BaseVolumeChanged += SourceFile_BaseVolumeChanged;
            SourceFile.BaseVolumeRemoved += SourceFile_BaseVolumeRemoved;
            _watcher.Changed += new FileSystemEventHandler(SourceFile.Content_Changed);
            SourceFile.StartReadCSV();
            SourceFile.SetRefresh();
        }

        private void SourceFile_BaseVolumeRemoved(RspQryHQSnapshot contract)
        {
            // With no subscribers the event is null and nothing is raised.
            BaseVolumeRemoved?.Invoke(contract);
        }

        private void SourceFile_BaseVolumeChanged(RspQryHQSnapshot contract, int netVol)
        {
            BaseVolumeChanged?.Invoke(contract, netVol);
        }

        private void Watcher_Changed(object sender, FileSystemEventArgs e)
        { }

        private void Watcher_Deleted(object sender, FileSystemEventArgs e)
        {
            NLogger.LogSysWarn("文件" + e.Name + "被删除", "");
        }

        private void Watcher_Renamed(object sender, RenamedEventArgs e)
        {
            NLogger.LogSysWarn(e.OldName + "重命名为" + e.Name, "");
        }
    }
}

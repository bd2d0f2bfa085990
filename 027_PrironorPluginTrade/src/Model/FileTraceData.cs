/*
 * Serializable record that pairs a file name with its trace setting and the list of Tracer
 * entries.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization.Json;

namespace Prironor.Plugin.Trade.Model
{
    /// <summary>
    /// 文件实时成交
    /// </summary>
    [Serializable]
    public class FileTraceData
    {
        public string FileName { get; set; }

        public FileTraceSetting Setting { get; set; }

        public List<Tracer> Tracers { get; set; }
    }
}

/*
 * Hands out increasing sequence numbers for request packets, combos and saved-file changes. Every
 * read of RequestID, ComboId or ChangeFlag advances its counter and returns the new value, so each
 * read uses up a number. The constructor seeds the counters, and Load replaces them; after Load,
 * the next read returns the loaded value plus one.
 */
using HSUCF.WPF.Core;
using System;
using System.Threading;
namespace Prironor.DataModel.Common
{
    [Serializable]
    public class ClientScaler
    {
        /// <summary>
        /// 通讯包序号
        /// </summary>
        private int _requestId;
        public int RequestID
        {
            get
            {
                // Interlocked.Increment returns the value after adding one, so the first read
                // after construction gives 10001. At int.MaxValue it wraps to int.MinValue.
                return Interlocked.Increment(ref this._requestId);
            }
        }
        /// <summary>
        /// 通讯包序号
        /// </summary>
        private int _comboId;
        public string ComboId
        {
            get
            {
                return Interlocked.Increment(ref this._comboId).ToString();
            }
        }
        /// <summary>
        /// 数据保存文件修改序号
        /// </summary>
        private int _changeFlag;
        public int ChangeFlag
        {
            get
            {
                lock (this.LockNormalId)
                {
                    this._changeFlag++;
                }
                return this._changeFlag;
            }
        }
        public ClientScaler()
        {
            this._requestId = 10000;
            this._comboId = 1000;
            this._changeFlag = 1;
        }
        public void Load(int requestid, int comboid, int changeflag)
        {
            this._requestId = requestid;
            this._comboId = comboid;
            this._changeFlag = changeflag;
        }
        public void Save()
        {
        }
        private object LockReqId = new object();
        private object LockComboId = new object();
        private object LockNormalId = new object();
    }
}

/*
 * Defines serializable per-user and per-operator settings, and a lock-guarded holder of CodeStatus
 * values for four business types. LocalOprCfg owns a collection of LocalUserCfg entries, created
 * empty so callers can add to it without a null check. CodeInfoInit keeps one CodeStatus per type;
 * SetCodeStatus and GetCodeStatus map a BusiType to its field, and a type matching none of the
 * four sets all of them but reads back as None.
 */
using System;
using System.Collections.ObjectModel;

namespace Prironor.DataModel.Common
{
    /// <summary>
    /// Every member of LocalUserCfg is a public auto-property of a simple type, so the whole object
    /// can be serialized as is.
    /// </summary>
    [Serializable]
    public class LocalUserCfg
    {
        //账号
        public string Account { get; set; }
        //委托密码
        public string Password { get; set; }

        public string ServerKey { get; set; }

        /// <summary>
        /// 是否主账户(产品账户)
        /// </summary>
        public bool IsMainAccount { get; set; }

        /// <summary>
        /// 委托比例
        /// </summary>
        public double EntrustRatio { get; set; }
    }

    [Serializable]
    public class LocalOprCfg
    {
        //管理员账户-租户唯一账户ID
        public string LocalOpr { get; set; }

        //管理员密钥
        public string SecretKey { get; set; }
        public bool IsProxy { get; set; }
        /// <summary>
        /// Settable, so a caller or deserializer can replace the empty collection the constructor
        /// creates.
        /// </summary>
        public ObservableCollection<LocalUserCfg> UserCfgs { get; set; }

        /// <summary>
        /// LocalOpr starts as an empty string rather than null; SecretKey is left null.
        /// </summary>
        public LocalOprCfg()
        {
            LocalOpr = string.Empty;
            UserCfgs = new ObservableCollection<LocalUserCfg>();
        }

    }

    public class CodeInfoInit
    {
        /// <summary>
        /// locker serializes SetCodeStatus and GetCodeStatus; the four Is...Finish properties and
        /// Reset read or write the fields without taking it.
        /// </summary>
        private object locker;
        /// <summary>
        /// True only when the status is exactly Finish; any other CodeStatus, including None after
        /// Reset, gives false.
        /// </summary>
        public bool IsSecuCodeFinish
        {
            get { return SecuCodeStatus == CodeStatus.Finish; }
        }
        public bool IsFutuCodeFinish
        {
            get { return FutuCodeStatus == CodeStatus.Finish; }
        }
        public bool IsSoptCodeFinish
        {
            get { return SoptCodeStatus == CodeStatus.Finish; }
        }
        public bool IsGoldCodeFinish
        {
            get { return GoldCodeStatus == CodeStatus.Finish; }
        }
        private CodeStatus SecuCodeStatus;
        private CodeStatus FutuCodeStatus;
        private CodeStatus SoptCodeStatus;
        private CodeStatus GoldCodeStatus;
        /// <summary>
        /// The locker is created before Reset so it exists by the time any caller reaches
        /// SetCodeStatus or GetCodeStatus.
        /// </summary>
        public CodeInfoInit()
        {
            locker = new object();
            Reset();
        }

        public void Reset()
        {
            SecuCodeStatus = CodeStatus.None;
            FutuCodeStatus = CodeStatus.None;
            SoptCodeStatus = CodeStatus.None;
            GoldCodeStatus = CodeStatus.None;
        }

        /// <summary>
        /// Each branch tests one BusiType; for example BusiGold with Finish sets only
        /// GoldCodeStatus, while any other BusiType value writes the status into all four fields at
        /// once.
        /// </summary>
        public void SetCodeStatus(BusiType type, CodeStatus status)
        {
            lock (locker)
            {
                if (BusiType.BusiFutu == type)
                {
                    this.FutuCodeStatus = status;
                }
                else if (BusiType.BusiSecu == type)
                {
                    this.SecuCodeStatus = status;
                }
                else if (type == BusiType.BusiSopt)
                {
                    this.SoptCodeStatus = status;
                }
                else if (type == BusiType.BusiGold)
                {
                    this.GoldCodeStatus = status;
                }
                else
                {
                    FutuCodeStatus = status;
                    SecuCodeStatus = status;
                    SoptCodeStatus = status;
                    GoldCodeStatus = status;
                }
            }

        }

        public CodeStatus GetCodeStatus(BusiType type)
        {
            lock (locker)
            {
                if (BusiType.BusiFutu == type)
                {
                    return FutuCodeStatus;
                }
                else if (BusiType.BusiSecu == type)
                {
                    return SecuCodeStatus;
                }
                else if (type == BusiType.BusiSopt)
                {
                    return SoptCodeStatus;
                }
                else if (type == BusiType.BusiGold)
                {
                    return GoldCodeStatus;
                }
                else
                {
                    // A type outside the four gives None even right after SetCodeStatus was called
                    // with it, because that call spread the status over all four fields instead of
                    // storing it separately.
                    return CodeStatus.None;
                }
            }
        }
    }
}

/*
 * Lazily creates one shared business context that prepares the local database file, starts the SQL
 * queue and historical quote services, and keeps a list of pre-close notices keyed by a string.
 * Callers get the instance through GetInstance and call InitBusinessContext before relying on
 * those services. Add and delete calls for notices lock on the same list.
 */
using System;
using System.IO;
using System.Windows;
using System.Collections.Generic;
using HSUCF.WPF.Core;
using HSUCF.WPF.Core.Base;
using HSUCF.WPF.Core.Controls;
using Prironor.Api.CmdApi;
using Prironor.Api.HQAPI.Services;
using Prironor.Business.Core.Services;
using Prironor.Common;
using Prironor.DataModel;
using Prironor.DataModel.Common;
using Prironor.DataModel.Interface;
using Prironor.Log ;
using Prironor.Persistence.Database.SqlLite;
namespace Prironor.Business.Core
{
    /// <summary>
    /// Class 业务逻辑的上下文
    /// </summary>
    public class BusinessContext
    {
        /// <summary>
        /// 单例实例化
        /// </summary>
        private static BusinessContext _instance = null;

        /// <summary>
        /// 收盘提示的提示信息列表
        /// </summary>
        public List<PreCloseNotice> PreCloseNotices{get;set;}

        #region 构造函数

        /// <summary>
        /// 构造函数
        /// </summary>
        private BusinessContext()
        {
            PreCloseNotices = new List<PreCloseNotice>();
        }

        /// <summary>
        /// 初始化业务
        /// </summary>
        public void InitBusinessContext()
        {
            try
            {
                // The database is created or upgraded first so that it is ready before the SQL
                // queue service is initialised.
                UpdateDb();
                SqlQueueService.GetInstance().InitSqlService(ProtfTradDataService.GetProtfTradInstance(), SqlCallbackService.GetInstance());
                HQServiceMgr.GetInstance().InitHisHqService();
            }
            catch (Exception ex)
            {
                // An exception in any step skips the steps after it; it is logged here and not
                // rethrown.
                NLogger.LogSysError(ex, "InitBusinessContext");
            }
        }

        /// <summary>
        /// The finalizer removes this instance from the event aggregator's subscriptions.
        /// </summary>
        ~BusinessContext()
        {
            //反注册 EventBus
            UcfContext.EventAggregator.Unsubscribe(this);
        }

        /// <summary>
        /// 获得单例对象
        /// </summary>
        /// <returns></returns>
        public static BusinessContext GetInstance()
        {
            // The first call creates the instance, and every later call returns that same object.
            if (_instance == null)
            {
                _instance = new BusinessContext();
            }
            return _instance;
        }

        #endregion
        /// <summary>
        /// 升级数据库
        /// </summary>
        public void UpdateDb()
        {
            //如果database 不存在 创建数据库
            if (!File.Exists("Config\\PBoxClient.db"))
            {
                // Both paths are relative, so they resolve against the current working directory.
                new CreateDBService().CreateDB();
            }
            //需要升级
            if (File.Exists("UpData\\UpdataDataBase.sql"))
            {
                // The upgrade script runs whenever its file exists, including right after a fresh
                // database is created.
                UpDataDBService.GetInstance().UpDataDB();
            }
        }

        /// <summary>
        /// 添加收盘通知
        /// </summary>
        /// <param name="key">唯一标识</param>
        /// <param name="msg">通知的消息</param>
        public void AddPreCloseNotice(string key, string title, string msg,MessageBoxButton btn)
        {
            // Null, empty or whitespace-only keys are ignored and nothing is stored.
            if (String.IsNullOrWhiteSpace(key))
            {
                return;
            }
            PreCloseNotice notice = new PreCloseNotice();
            notice.PrimaryKey = key;
            notice.Caption = title;
            notice.Message = msg;
            notice.MsgBtn = btn;
            lock (PreCloseNotices)
            {
                // Older entries with the same key are removed first, so adding key "A" twice
                // leaves one "A" notice holding the second message.
                PreCloseNotices.RemoveAll(x => x.PrimaryKey == key);
                PreCloseNotices.Add(notice);
            }
        }

        /// <summary>
        /// 删除收盘通知
        /// </summary>
        /// <param name="key">唯一标识</param>
        public void DelPreCloseNotice(string key)
        {
            if (String.IsNullOrWhiteSpace(key))
            {
                return;
            }
            lock (PreCloseNotices)
            {
                // Every entry with this key is removed, and an unknown key leaves the list
                // unchanged.
                PreCloseNotices.RemoveAll(x => x.PrimaryKey == key);
            }
        }
       
    }
}

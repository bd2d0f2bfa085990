/*
 * Runs one trading account's connection and login sequence over a trade channel. Init wires the
 * connect, disconnect and heartbeat handlers, starts the channel and blocks for up to 3 seconds
 * until a connection callback arrives. OnApiConnected then either starts StartLogin on a 2-second
 * timer for the first connection, or runs reInit after a reconnect. Both methods queue named tasks
 * in a TaskPool, and each task's request method reports back through taskPool.NtfTask under the
 * same key. Pool notices arrive in OnLoginNotify, which sets the user status and raises
 * LoginingNotify until the first finished login; the shared flags tobeConnected and haveLogined
 * steer how the connection callbacks behave.
 */
using Prironor.Api.Ufx.Impl;
using Prironor.Business.Calc.Services;
using Prironor.Business.Core.Services;
using Prironor.Business.Core.Services.Detail;
using Prironor.Common.Public;
using Prironor.Common.Utilities;
using Prironor.DataModel.Common;
using Prironor.DataModel.Request;
using Prironor.DataModel.Rsponse;
using Prironor.Log;
using System;
using System.Threading;
using System.Timers;

namespace Prironor.Business.Core.User
{
    /// <summary>
    /// Each public request method closes its task by calling taskPool.NtfTask with a fixed key
    /// string. That string must match the Key given when StartLogin or reInit queued the task, so
    /// renaming a key in one place requires renaming it in the other.
    /// </summary>
    class UserAccount : UserBase
    {
        #region private
        /// <summary>
        /// 登录信息
        /// </summary>
        ReqLoginField userInfo;
        /// <summary>
        /// 服务器配置信息
        /// </summary>
        ServerConfig serverCfg;
        /// <summary>
        /// 交易通道对象
        /// </summary>
        Prironor.Api.TradeApi.Api.ClientTradeApi tradeApi = null;
        /// <summary>
        /// 任务执行对象
        /// </summary>
        TaskPool taskPool = null;
        /// <summary>
        /// 数据初始化是否完成
        /// </summary>
        bool haveLogined = false;
        /// <summary>
        /// Init标志
        /// </summary>
        bool initializing = false;
        /// <summary>
        /// 等待连接标志
        /// </summary>
        bool tobeConnected = false;
        /// <summary>
        /// 连接完成信号
        /// </summary>
        AutoResetEvent connectedEvent = null;
        /// <summary>
        /// 业务查询完成执行信号
        /// </summary>
        AutoResetEvent reqBusinessFinishedEvent = null;
        /// <summary>
        /// 连接状态
        /// </summary>
        ConnectStatus connectStatus = new ConnectStatus();
        /// <summary>
        /// 请求业务的本次请求唯一标记
        /// </summary>
        string reqBusinessKey = null;
        #endregion private

        #region public function
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public UserAccount()
        {
            // Only this flag is set here. The two events, the task pool, userInfo and serverCfg
            // keep their null defaults, and Init, StartLogin and the connection callbacks use
            // them, so those paths need an instance built with the two-argument constructor.
            tobeConnected = false;
        }
        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="loginInfo">登录信息</param>
        /// <param name="config">服务器配置</param>
        public UserAccount(ReqLoginField loginInfo, ServerConfig config)
        {
            tobeConnected = false;
            // Both signals start unset. During Init's wait, connectedEvent is released by either
            // connection callback. reqBusinessFinishedEvent is released by OnQryBusinessFinished
            // once the trade query with the current key completes.
            connectedEvent = new AutoResetEvent(false);
            connectStatus = new ConnectStatus();
            reqBusinessFinishedEvent = new AutoResetEvent(false);
            initializing = false;
            haveLogined = false;
            // This assigns the status directly rather than through SetUserStatus, so no
            // UserStatusChanged notice fires for the initial OffLine state.
            this.Stauts = UserStatus.OffLine;

            // The pool is bound to this account and runs both the first login sequence and the
            // reconnect sequence.
            taskPool = new TaskPool(this);
            // For the four listed SysType values the pool's TaskTimeInterval is 1100, and for any
            // other value it is 0. For example, Iphone yields 1100. Because config is read here,
            // it must not be null.
            taskPool.TaskTimeInterval = (config.SysType == SystemType.Andriod || config.SysType == SystemType.Iphone ||
                config.SysType == SystemType.IPad || config.SysType == SystemType.Alnonex) ?
                1100 : 0;
            // Every pool status change reaches OnLoginNotify. Init also calls OnLoginNotify
            // directly to report connection errors along the same path, so both kinds of failure
            // set LoginFailed the same way.
            taskPool.TaskPoolNoticeEvent += new Action<TaskPoolNotice, TaskPoolStatus>(OnLoginNotify);
            userInfo = loginInfo;
            serverCfg = config;

            // This subscribes to the shared TradeOrderMgr singleton, so the handler receives
            // completion notices for every query raised there. OnQryBusinessFinished keeps only
            // the one whose key matches reqBusinessKey.
            TradeOrderMgr.GetInstance().QryBusinessDealFinishedNtf += OnQryBusinessFinished;
        }
        #endregion

        /// <summary>
        /// 连接初始化交易通道
        /// </summary>
        /// <param name="tApi">交易通道</param>
        /// <param name="sPinCode">授权文件内容，非授权模式传空</param>
        public int Init(Prironor.Api.TradeApi.Api.ClientTradeApi tApi, string sPinCode)
        {
            // A repeated call is logged but not refused, and the setup below runs again with the
            // channel passed in.
            if (initializing)
            {
                NLogger.LogSysInfo(string.Format("[{0}] UserAccount 重复初始化！！！", userInfo?.AccountContent), "");
            }
            initializing = true;
            tradeApi = tApi;

            // Each handler is removed before it is added, so calling Init again on the same
            // channel leaves exactly one subscription per event instead of duplicate callbacks.
            // Removing a handler that was never added does nothing.
            tradeApi.OnConnected -= this.OnApiConnected;
            tradeApi.OnConnected += this.OnApiConnected;
            tradeApi.OnDisconnected -= this.OnApiDisconnected;
            tradeApi.OnDisconnected += this.OnApiDisconnected;
            tradeApi.OnHeartCalled -= this.OnApiHeartCalled;
            tradeApi.OnHeartCalled += this.OnApiHeartCalled;

            // tobeConnected must be true before tradeApi.Init, because OnApiConnected ignores any
            // connect callback that arrives while it is false. The Reset clears a signal left by
            // an earlier disconnect, so the wait below only sees this attempt.
            tobeConnected = true;
            connectedEvent.Reset();
            // A return of 0 means the channel accepted the start and the connection callback is
            // awaited. Any other code is reported below as an init failure, with no wait.
            int nRet = tradeApi.Init(sPinCode, false);

            if (nRet == 0)
            {
                // This blocks the caller for up to 3000 ms. Either OnApiConnected or
                // OnApiDisconnected sets the event after storing its status, so a set event can
                // still carry an error, which is checked next. When the connection succeeds, login
                // itself starts later from OnApiConnected's timer.
                if (connectedEvent.WaitOne(3000))
                {
                    // A non-zero ErrorNo is passed straight to OnLoginNotify with Error status.
                    // That sets LoginFailed and, since no login has finished yet, raises
                    // LoginingNotify with the stored message.
                    if (connectStatus.ErrorNo != 0)
                    {
                        tobeConnected = false;
                        NLogger.LogSysInfo(string.Format("[{0}] 交易连接失败, ErrNo={1}, ErrMsg={2}",
                            AccountID, connectStatus.ErrorNo, connectStatus.Message), "");
                        OnLoginNotify(new TaskPoolNotice { CurrTaskErrorNo = connectStatus.ErrorNo, CurrTaskMsg = connectStatus.Message }, TaskPoolStatus.Error);
                    }
                }
                else
                {
                    // On timeout tobeConnected is cleared, so a connect callback arriving late is
                    // ignored and does not start login.
                    tobeConnected = false;
                    NLogger.LogSysInfo(string.Format("[{0}] 交易连接超时", AccountID), "");
                    OnLoginNotify(new TaskPoolNotice { CurrTaskErrorNo = -1, CurrTaskMsg = ResourceUtility.LoadString("strTradeConnectTimeOut") }, TaskPoolStatus.Error);
                }
            }
            else
            {
                tobeConnected = false;
                string errorMsg = "";
                // Return code -78 uses the strGmHint resource text as its detail, and any other
                // code uses the channel's own message. The final text is the
                // strTradeConnectInitFailed text, then the code, then the detail. For example,
                // nRet -78 gives "<init failed text>: -78 <strGmHint text>".
                if (nRet == -78)
                {
                    errorMsg = ResourceUtility.LoadString("strGmHint");
                }
                else
                {
                    errorMsg = tradeApi?.GetApiErrorMsg(nRet);
                }
                NLogger.LogSysInfo(string.Format("[{0}] 交易连接初始化失败", AccountID), "");
                OnLoginNotify(new TaskPoolNotice
                {
                    CurrTaskErrorNo = nRet,
                    CurrTaskMsg = string.Format("{0}: {1} {2}", ResourceUtility.LoadString("strTradeConnectInitFailed"), nRet, errorMsg)
                }, TaskPoolStatus.Error);
            }

            // The caller gets the raw init code even when the connection wait timed out or
            // returned an error. A 0 here only means the channel started; it does not mean the
            // connection succeeded.
            return nRet;
        }

        /// <summary>
        /// 开始登录流程
        /// </summary>
        public void StartLogin()
        {
            // Tasks are queued in this sequence, and which ones appear depends on serverCfg.AppID,
            // BusiType and SysAction. For example, a CF account outside Simulate queues Login,
            // exchange time, codes, combination codes, fund accounts, strategies, available
            // strategies, main-account funds, Subscribe, exchange status, risk warning, orders,
            // trades, hold detail, holds and funds.
            NLogger.LogSysInfo(string.Format("[{0}]: 开始登录流程", AccountID), "");
            // The status moves to Logining before any task runs. UserStatusChanged is raised only
            // when this differs from the current status.
            SetUserStatus(UserStatus.Logining);

            // A non-blank AppID turns on the Authenticate step. A null, empty or whitespace AppID
            // skips it, and Login is queued first.
            if (!string.IsNullOrWhiteSpace(serverCfg.AppID))
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "Authenticate",
                    ShowName = ResourceUtility.LoadString("strAuthenticate"),
                    ReqAction = () =>
                    {
                        Authenticate();
                    }
                });
            }

            taskPool.AddTask(new TaskInfo
            {
                Key = "Login",
                ShowName = ResourceUtility.LoadString("strLogin"),
                ReqAction = () =>
                {
                    Login();
                }
            });

            // 调用投资者信息查询
            if (BusiType == BusiType.Stock)
            {
                // Only Stock accounts query investor info, and a successful reply fills
                // AccountName.
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryInvestorInfo",
                    ShowName = ResourceUtility.LoadString("strInvestorsInfoQry"),
                    Ignore = true,
                    ReqAction = () =>
                    {
                        ReqQryInvestorInfo();
                    }
                });
            }

            // This login sequence gives its queries ReTryNum 3, whereas the reInit copies of the
            // same steps use int.MaxValue or Ignore.
            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqExchangeTimeQry",
                ShowName = ResourceUtility.LoadString("strTradeTimeQry"),
                ReTryNum = 3,
                ReqAction = () =>
                {
                    ReqExchTime();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqCodeInfos",
                ShowName = ResourceUtility.LoadString("strContractQry"),
                ReTryNum = 3,
                ReqAction = () =>
                {
                    ReqCodeInfo();
                }
            });

            //套保合约查询
            if (BusiType == BusiType.Stock || BusiType == BusiType.CF)
            {
                // The combination contract query runs only for Stock and CF accounts.
                taskPool.AddTask(new TaskInfo
                {
                    Key = "FutuCombCodeQry",
                    ShowName = ResourceUtility.LoadString("strArbitContractQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqArbitCodeInfo();
                    }
                });
            }

            if (BusiType == BusiType.CF)
            {
                // These four CF-only steps load fund accounts, strategies, available strategies
                // and main-account funds through UserLoginMgr and FundsService.
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqAccInfos",
                    ShowName = ResourceUtility.LoadString("strFundAccountQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqFundAccount();
                    }
                });

                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqStrategyInfos",
                    ShowName = ResourceUtility.LoadString("strStrategyQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqStrategyInfos();
                    }
                });

                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqAvailableStrategyInfo",
                    ShowName = ResourceUtility.LoadString("strAvailableStrategyQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqAvailableStrategyInfo();
                    }
                });

                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryMainAccountFunds",
                    ShowName = ResourceUtility.LoadString("strMainAccountFundQry"),
                    Ignore = true,
                    ReqAction = () =>
                    {
                        ReqQryMainAccountFunds();
                    }
                });
            }

            // Push subscription is queued after the reference-data queries and before the order,
            // trade, position and fund queries.
            taskPool.AddTask(new TaskInfo
            {
                Key = "Subscribe",
                ShowName = ResourceUtility.LoadString("strPushSubScribe"),
                ReqAction = () =>
                {
                    Subscribe();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqExchStatus",
                ShowName = ResourceUtility.LoadString("strExchStatusQry"),
                ReTryNum = 3,
                ReqAction = () =>
                {
                    ReqExchStatus();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqRiskWarnning",
                ShowName = ResourceUtility.LoadString("strRiskWarnningQry"),
                Ignore = true,
                ReqAction = () =>
                {
                    ReqRiskWarnning();
                }
            });

            // Order and trade queries are skipped in Simulate mode. In that mode nothing sets
            // reqBusinessFinishedEvent, so OnLoginNotify does not wait on it.
            if (SysAction != SysAction.Simulate)
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryOrder",
                    ShowName = ResourceUtility.LoadString("strOrderQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqOrder();
                    }
                });

                // ReqBusiness records a fresh key and resets reqBusinessFinishedEvent. When the
                // pool reports Finished, OnLoginNotify waits on that event.
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryBusiness",
                    ShowName = ResourceUtility.LoadString("strBusinessQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqBusiness();
                    }
                });
            }

            // Hold detail is queried for Stock, CF and Stocks. Other business types get only the
            // aggregate hold query.
            if (BusiType == BusiType.Stock || BusiType == BusiType.CF || BusiType == BusiType.Stocks) // 股票期权
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryHoldDetail",
                    ShowName = ResourceUtility.LoadString("strPositionDetailQry"),
                    ReTryNum = 3,
                    ReqAction = () =>
                    {
                        ReqHoldDetail();
                    }
                });
            }

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqQryHold",
                ShowName = ResourceUtility.LoadString("strPositionQry"),
                ReTryNum = 3,
                ReqAction = () =>
                {
                    ReqHold();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqQryFunds",
                ShowName = ResourceUtility.LoadString("strFundQry"),
                ReTryNum = 3,
                ReqAction = () =>
                {
                    ReqFund();
                }
            });

            // Progress and the final pool status reach OnLoginNotify through TaskPoolNoticeEvent,
            // not through this method.
            taskPool.Start();
        }

        /// <summary>
        /// 交易通道客户端认证，需多次调用，业务中使用AppID表示是否需要认证
        /// </summary>
        public void Authenticate()
        {
            // ApplicationInfo is fixed to "MT", and isEndx is ignored. Both branches report finish
            // as true, so the first response closes the task. On failure, a null ErrorInfo is
            // replaced with the strConnectFailed text.
            tradeApi?.ReqAuthenticate(new ReqAuthenticateField { ApplicationInfo = "MT" }, (rspx, isEndx) =>
            {
                if (rspx.ErrorNo == 0)
                {
                    taskPool.NtfTask("Authenticate", true, 0, "");
                }
                else
                {
                    taskPool.NtfTask("Authenticate", true, rspx.ErrorNo, rspx.ErrorInfo ?? ResourceUtility.LoadString("strConnectFailed"));
                }
            });
        }

        /// <summary>
        /// 客户登录
        /// </summary>
        public void Login()
        {
            // The request is built from AccountID, Password, InputContent, PasswordType and
            // SessionID, not from the userInfo stored by the constructor.
            ReqLoginField req = new ReqLoginField
            {
                AccountContent = AccountID,
                Password = Password,
                InputContent = InputContent,
                PasswordType = PasswordType,
                SessionID = SessionID,
                AppVersion = PBoxContext.AppVersion
            };
            tradeApi?.ReqLogin(req, (rsp, isEnd) =>
            {
                // A zero RequestID in the response is replaced with the request's own ID; for
                // example, a response ID of 0 with a request ID of 17 becomes 17. A non-zero
                // response ID is kept.
                rsp.RequestID = rsp.RequestID == 0 ? req.RequestID : rsp.RequestID;
                if (rsp.ErrorNo == 0)
                {
                    // The password column is written as a fixed mask string, never the actual
                    // value.
                    NLogger.LogSysInfo(string.Format("登录信息: 交易日期：{0}  系统状态：{1}  分支机构：{2}  资产账号：{3}  用户口令：{4}" +
                        "  系统节点：{5}  会话编号：{6}  强制账单确认：{7}  上次日期：{8}", rsp.InitDate, rsp.SysStatus, rsp.BranchNo,
                        rsp.FundAccount, "******", rsp.SysnodeId, rsp.SessionNo, rsp.TabconfirmFlag, rsp.LastDate), "");

                    // A PasswordRiskTips of '2' fails the Login task with the strWeakPwd text and
                    // returns early. Status therefore stays Logining, no login log is inserted,
                    // and the trade date is not set.
                    if (rsp.PasswordRiskTips == '2')
                    {
                        taskPool.NtfTask("Login", true, -1, ResourceUtility.LoadString("strWeakPwd"));
                        return;
                    }

                    SetUserStatus(UserStatus.LoginSuccess);
                    // TabconfirmFlag becomes true only for the character '1'; any other value
                    // gives false.
                    TabconfirmFlag = rsp.TabconfirmFlag == '1'; //强制账单确认
                    // 交易流水转储
                    tradeApi.ReqLoginLogInsert(new ReqLoginLogInsert
                    {
                        TerminalVersion = PBoxContext.AppVersion
                    }, (rsp1, isend) =>
                    {
                        if (rsp1.ErrorNo == 0)
                        {
                            NLogger.LogSysInfo("用户登入日志记录成功", "");
                        }
                    });

                    // A zero InitDate logs a warning and falls back to the local clock, formatted
                    // as yyyyMMdd and parsed to an int. PBoxContext.TradeDate is shared context,
                    // so either branch affects every reader of it.
                    if (rsp.InitDate != 0)
                    {
                        PBoxContext.TradeDate = rsp.InitDate;
                    }
                    else
                    {
                        NLogger.LogBusiWarn(ResourceUtility.LoadString("strInitDateWarning"), "SetRspLogin");
                        PBoxContext.TradeDate = Convert.ToInt32(DateTime.Now.ToString("yyyyMMdd"));
                    }
                }
                else
                {
                    NLogger.LogSysInfo(string.Format("[{0}]: 登录失败， {1}，{2}",
                        AccountID, rsp.ErrorNo, rsp.ErrorInfo), "");
                }

                // This line runs on both success and failure, but not after the early return for
                // '2'. A failed login therefore closes the task with the server's own error number
                // and text.
                taskPool.NtfTask("Login", true, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询投资者信息
        /// </summary>
        public void ReqQryInvestorInfo()
        {
            // On success AccountName takes the response's UserName. Either way the task is closed
            // with finish set to true, so one response completes it.
            tradeApi?.ReqInvestorInfo(1, rsp =>
            {
                if (rsp.ErrorNo == 0)
                {
                    AccountName = rsp.UserName; // 投资者账户名称
                }
                else
                {
                    NLogger.LogSysInfo(string.Format("[{0}]: 投资者信息查询失败， {1}，{2}",
                        AccountID, rsp.ErrorNo, rsp.ErrorInfo), "");
                }
                taskPool.NtfTask("ReqQryInvestorInfo", true, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 订阅推送
        /// </summary>
        /// <returns>订阅结果</returns>
        public int Subscribe()
        {
            // Six subscriptions are made one after another. The first non-zero return reports
            // failedInfo to the Subscribe task and returns that code, so the later push channels
            // stay unsubscribed. tradeApi is dereferenced without a null check, so Init must
            // already have set it.
            string successInfo = string.Format("{0}{1}", ResourceUtility.LoadString("strTradeSubsribe"), ResourceUtility.LoadString("strSuccess"));
            string failedInfo = string.Format("{0}{1}", ResourceUtility.LoadString("strTradeSubsribe"), ResourceUtility.LoadString("strFailed"));

            // Order and trade pushes go first to TradeCalcService and then to TradeOrderMgr, each
            // with this account. Exchange status pushes go to PublicDataService, and client
            // notices go to ClientService.
            int nRetCode = tradeApi.Subscribe(push =>
            {
                TradeCalcService.GetInstance().OnRtnOrder(null, this, push);
                TradeOrderMgr.GetInstance().OnOrderRtn(this, push);

            }, push =>
            {
                TradeCalcService.GetInstance().OnRtnTrade(null, this, push);
                TradeOrderMgr.GetInstance().OnTradeRtn(this, push);

            }, push =>
            {
                PublicDataService.GetInstance().PushExchStatus(push);
            }, push => // 期权推送
            {
                ClientService.GetInstance().PushClientNotice(push, this);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            nRetCode = tradeApi.SubscribeEx(comb => // 06099 推送
            {
                ClientService.GetInstance().SetRspCombActionField(comb);
            }, exes => // 06038 推送
            {
                // An exercise push is fed to the calculation service before ClientService stores
                // it.
                TradeCalcService.GetInstance().OnRtnExercise(null, this, exes);
                ClientService.GetInstance().SetSpeedExerciseField(exes);
            }, loc => // 06140 推送
            {
                ClientService.GetInstance().PushRtnLockField(loc);
            }, quote => // 06141 推送
            {
                ClientService.GetInstance().SetPushQuoteField(quote);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            nRetCode = tradeApi.SubscribeOpt(Opt => // 06102 推送
            {
                ClientService.GetInstance().SetOptOffseResultField(Opt);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            nRetCode = tradeApi.SubscribeRisk(risk =>
            {
                // Risk pushes go to RiskWarnningMgr tagged with this account.
                RiskWarnningMgr.GetInstance().OnRiskRtn(this, risk);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            nRetCode = tradeApi.SubscribeFundTransfer(fundTransder => // 06145 推送
            {
                ClientService.GetInstance().SetPushFundTransfer(fundTransder);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            nRetCode = tradeApi.SubscribeInstruct(instruct => // 10018 推送
            {
                InstructionService.GetInstance().OnRtnInstruction(this, instruct);
            });
            if (nRetCode != 0)
            {
                taskPool.NtfTask("Subscribe", true, nRetCode, failedInfo);
                return nRetCode;
            }

            // nRetCode is 0 when execution reaches here, so the task completes successfully with
            // the successInfo text.
            taskPool.NtfTask("Subscribe", true, nRetCode, successInfo);
            return nRetCode;
        }

        #region API 查询接口调用
        /// <summary>
        /// 断线重连之后的数据初始化
        /// </summary>
        private void reInit()
        {
            // This rebuilds a shorter sequence after a reconnect. Investor info, exchange time,
            // contract codes, combination codes and the CF account and strategy queries are not
            // repeated, and the Reset below clears the pool before new tasks are queued.
            NLogger.LogSysInfo("启动断线重连", "");
            // 异步执行任务

            taskPool.Reset();

            // As in StartLogin, a non-blank AppID adds the Authenticate step, but here it is
            // queued with ReTryNum int.MaxValue.
            if (!string.IsNullOrWhiteSpace(serverCfg.AppID))
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "Authenticate",
                    ShowName = ResourceUtility.LoadString("strAuthenticate"),
                    ReTryNum = int.MaxValue,
                    ReqAction = () =>
                    {
                        Authenticate();
                    }
                });
            }

            // Login alone gets ReTryNum 1 here. Authenticate, Subscribe, exchange status, orders,
            // trades and hold detail all get int.MaxValue.
            taskPool.AddTask(new TaskInfo
            {
                Key = "Login",
                ShowName = ResourceUtility.LoadString("strLogin"),
                ReTryNum = 1,
                ReqAction = () =>
                {
                    Login();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "Subscribe",
                ShowName = ResourceUtility.LoadString("strPushSubScribe"),
                ReTryNum = int.MaxValue,
                ReqAction = () =>
                {
                    Subscribe();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqExchStatus",
                ShowName = ResourceUtility.LoadString("strExchStatusQry"),
                ReTryNum = int.MaxValue,
                ReqAction = () =>
                {
                    ReqExchStatus();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqRiskWarnning",
                ShowName = ResourceUtility.LoadString("strRiskWarnningQry"),
                Ignore = true,
                ReqAction = () =>
                {
                    ReqRiskWarnning();
                }
            });

            if (SysAction != SysAction.Simulate)
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryOrder",
                    ShowName = ResourceUtility.LoadString("strOrderQry"),
                    ReTryNum = int.MaxValue,
                    ReqAction = () =>
                    {
                        ReqOrder();
                    }
                });

                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryBusiness",
                    ShowName = ResourceUtility.LoadString("strBusinessQry"),
                    ReTryNum = int.MaxValue,
                    ReqAction = () =>
                    {
                        ReqBusiness();
                    }
                });
            }

            if (BusiType == BusiType.Stock || BusiType == BusiType.CF || BusiType == BusiType.Stocks) // 股票期权
            {
                taskPool.AddTask(new TaskInfo
                {
                    Key = "ReqQryHoldDetail",
                    ShowName = ResourceUtility.LoadString("strPositionDetailQry"),
                    ReTryNum = int.MaxValue,
                    ReqAction = () =>
                    {
                        ReqHoldDetail();
                    }
                });
            }

            // Unlike StartLogin, holds and funds here carry Ignore = true and set no retry count.
            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqQryHold",
                ShowName = ResourceUtility.LoadString("strPositionQry"),
                Ignore = true,
                ReqAction = () =>
                {
                    ReqHold();
                }
            });

            taskPool.AddTask(new TaskInfo
            {
                Key = "ReqQryFunds",
                ShowName = ResourceUtility.LoadString("strFundQry"),
                Ignore = true,
                ReqAction = () =>
                {
                    ReqFund();
                }
            });

            taskPool.Start();
        }

        #endregion 

        /// <summary>
        /// 查询期货组合合约
        /// </summary>
        public void ReqArbitCodeInfo()
        {
            // This requests 1000 records per call and passes rsp.Finish through, so each callback
            // reports progress and only one with Finish set closes the task.
            PublicDataService.GetInstance().FutuCombCodeQry(new ReqCombineCodeQry { RequestNum = 1000 }, this, rsp =>
            {
                taskPool.NtfTask("FutuCombCodeQry", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询委托
        /// </summary>
        public void ReqOrder()
        {
            var field = new ReqQryField();
            // In Amount mode only unfinished orders are requested. In every other mode QueryType
            // keeps its default value.
            if (SysAction == SysAction.Amount)
            {
                field.QueryType = QueryType.UnFinished;
            }
            TradeOrderMgr.GetInstance().ReqQryOrder(field, this, rsp =>
            {
                taskPool.NtfTask("ReqQryOrder", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询成交
        /// </summary>
        public void ReqBusiness()
        {
            // A new GUID key per call ties the later QryBusinessDealFinishedNtf back to this
            // request. The event is reset before the query starts, so a signal left by an earlier
            // run is not taken as this one.
            reqBusinessKey = GenerateUniqKey();
            reqBusinessFinishedEvent.Reset();
            TradeOrderMgr.GetInstance().ReqQryBusiness(new ReqQryField(), this, rsp =>
             {
                 taskPool.NtfTask("ReqQryBusiness", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
             }, reqBusinessKey);
        }

        /// <summary>
        /// 持仓明细
        /// </summary>
        public void ReqHoldDetail()
        {
            // The hold detail and hold queries both pass rsp.Finish through, so each task ends
            // only when the manager flags its last response.
            HoldsDetailMgr.GetInstance().ReqQryHoldDetail(new ReqQryField(), this, rsp =>
            {
                taskPool.NtfTask("ReqQryHoldDetail", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 持仓
        /// </summary>
        public void ReqHold()
        {
            HoldsMgr.GetInstance().ReqQryHold(new ReqQryField(), this, rsp =>
            {
                taskPool.NtfTask("ReqQryHold", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 资金
        /// </summary>
        public void ReqFund()
        {
            FundsService.GetInstance().ReqQryFunds(new ReqQryField(), this, rsp =>
            {
                // The funds task is closed as finished on the first callback, unlike the paged
                // queries that pass rsp.Finish through.
                taskPool.NtfTask("ReqQryFunds", true, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询投资者初始化信息（账户、策略）
        /// </summary>
        public void ReqFundAccount()
        {
            // The three UserLoginMgr queries pass rsp.Finish through, and each closes its own
            // keyed task.
            UserLoginMgr.GetInstance().ReqAccInfos(this, rsp =>
            {
                taskPool.NtfTask("ReqAccInfos", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询投资者策略
        /// </summary>
        public void ReqStrategyInfos()
        {
            UserLoginMgr.GetInstance().ReqStrategyInfos(this, rsp =>
            {
                taskPool.NtfTask("ReqStrategyInfos", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询投资者可用策略
        /// </summary>
        public void ReqAvailableStrategyInfo()
        {
            UserLoginMgr.GetInstance().ReqAvailableStrategyInfo(this, rsp =>
            {
                taskPool.NtfTask("ReqAvailableStrategyInfo", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询当前资金账号的主账户信息
        /// </summary>
        public void ReqQryMainAccountFunds()
        {
            // Unlike the other queries, this call does not pass the account to the service.
            FundsService.GetInstance().ReqQryMainAccountFunds(new ReqQryField(), rsp =>
            {
                taskPool.NtfTask("ReqQryMainAccountFunds", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询交易时间信息
        /// </summary>
        public void ReqExchTime()
        {
            PublicDataService.GetInstance().ExchangeTimeQry(new ReqExchangeTimeQry(), this, rsp =>
            {
                // The exchange time task is closed as finished on the first callback, whatever the
                // response holds.
                taskPool.NtfTask("ReqExchangeTimeQry", true, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询交易所状态信息
        /// </summary>
        public void ReqExchStatus()
        {
            // Exchange status and risk warning both end their tasks on rsp.Finish, and reInit
            // queues them again after a reconnect.
            PublicDataService.GetInstance().ReqExchStatus(new ReqExchangeStatusQry(), this, rsp =>
            {
                taskPool.NtfTask("ReqExchStatus", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询双买前风险信息
        /// </summary>
        public void ReqRiskWarnning()
        {
            RiskWarnningMgr.GetInstance().ReqQryRiskWarnning(new ReqRiskWarnningInfo(), this, rsp =>
            {
                taskPool.NtfTask("ReqRiskWarnning", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
            });
        }

        /// <summary>
        /// 查询交易品种合约信息
        /// </summary>
        public void ReqCodeInfo()
        {
            // When CodeServer is configured, contracts come from that server and the first
            // callback closes the task. Otherwise they are requested from the service 1000 at a
            // time.
            if (!string.IsNullOrWhiteSpace(serverCfg.CodeServer))
            {
                PublicDataService.GetInstance().ReqCodeInfos(serverCfg.CodeServer, this, rsp =>
                {
                    taskPool.NtfTask("ReqCodeInfos", true, rsp.ErrorNo, rsp.ErrorInfo);
                });
            }
            else
            {
                var result = PublicDataService.GetInstance().ReqCodeInfos(new ReqCodeInfoField { RequestNum = 1000 }, this, rsp =>
                {
                    taskPool.NtfTask("ReqCodeInfos", rsp.Finish, rsp.ErrorNo, rsp.ErrorInfo);
                });

                // A QryFinish return value closes the task here with error 0, independently of any
                // callback.
                if (result == CodeStatus.QryFinish)
                {
                    taskPool.NtfTask("ReqCodeInfos", true, 0, string.Empty);
                }
            }
        }
    #endregion public function

    #region api callback
    /// <summary>
    /// 服务器断线重连通知
    /// </summary>
    /// <param name="status">连接状态</param>
    public void OnApiConnected(ConnectStatus status)
        {
            // Connect callbacks are acted on only while a connection is awaited, which happens
            // during Init or after a disconnect that followed a completed login. Clearing the flag
            // turns any repeated connect callback into a no-op.
            if (!tobeConnected)
            {
                return;
            }

            tobeConnected = false;
            connectStatus = status;
            // This releases Init's wait. The status stored just before is what Init checks for
            // ErrorNo.
            connectedEvent.Set();

            if (haveLogined)
            {
                NLogger.LogSysInfo(string.Format("[{0}] 断线重连账户数据初始化", OperatorNo), "");
                // After a reconnect the pool is reset and the reInit sequence runs straight away,
                // with no delay.
                reInit();
            }
            else
            {
                // On the first connection, login starts 2000 ms later on a timer thread, and only
                // if the latest stored status still says Connected. A disconnect in between
                // replaces connectStatus and so prevents the start. The timer stops itself on its
                // first tick, so StartLogin runs at most once from here.
                System.Timers.Timer timer = new System.Timers.Timer();

                timer.Elapsed += (obj, e) =>
                {
                    timer.Stop();
                    if (connectStatus.ApiStatus == ApiStatus.Connected)
                    {
                        StartLogin();
                    }
                };

                timer.Interval = 2000;
                timer.Enabled = true;
            }
        }

        /// <summary>
        /// 服务器断线通知
        /// </summary>
        /// <param name="status">连接状态</param>
        public void OnApiDisconnected(ConnectStatus status)
        {
            // connectedEvent is set here too, so a disconnect during Init's wait ends that wait
            // early, carrying this status.
            connectStatus = status;
            connectedEvent.Set();

            NLogger.LogSysInfo(string.Format("[{0}] tradeApi Disconnected", AccountID), "");
            // Running tasks are stopped with the strConnectDisconnect text. The null check matters
            // only for the parameterless constructor, which creates no pool.
            taskPool?.Stop(ResourceUtility.LoadString("strConnectDisconnect"));

            // Only an account that has completed login re-arms tobeConnected. Before the first
            // finished login, the next connect callback is therefore ignored by OnApiConnected.
            if (haveLogined)
            {
                tobeConnected = true;
            }
            SetUserStatus(UserStatus.Disconnected);
        }

        /// <summary>
        /// Heartbeats are only logged at debug level; connection state and flags are not touched.
        /// </summary>
        public void OnApiHeartCalled(ConnectStatus status)
        {
            NLogger.LogSysDebug(string.Format("[{0}] tradeApi heartbeat", AccountID), "");
        }
        #endregion api callback

        #region 登录相关通知函数
        /// <summary>
        /// 登录流程消息推送
        /// </summary>
        /// <param name="noticeInfo">消息对象</param>
        /// <param name="status">任务池的状态</param>
        private void OnLoginNotify(TaskPoolNotice noticeInfo, TaskPoolStatus status)
        {
            // For Finished outside Simulate, this waits until OnQryBusinessFinished signals the
            // current trade query key, and only then moves to Normal. Error maps to LoginFailed.
            // Any other status leaves the user status unchanged but is still forwarded below.
            if (status == TaskPoolStatus.Finished)
            {
                // 等待成交查询处理完成
                if (SysAction != SysAction.Simulate)
                {
                    reqBusinessFinishedEvent.WaitOne();
                }
                SetUserStatus(UserStatus.Normal);
            }
            else if (status == TaskPoolStatus.Error)
            {
                SetUserStatus(UserStatus.LoginFailed);
            }

            // LoginingNotify fires only until the first Finished status, so reconnect progress is
            // not forwarded. haveLogined is set after the call, so the Finished notice itself is
            // still delivered.
            if (!haveLogined)
            {
                LoginingNotify?.Invoke(this, noticeInfo, Stauts);
            }

            if (status == TaskPoolStatus.Finished)
            {
                haveLogined = true;
            }
        }

        private void SetUserStatus(UserStatus status)
        {
            // Repeating the current status raises no event. UserStatusChanged is raised after the
            // new value is stored, so handlers read the updated Stauts.
            if (Stauts != status)
            {
                Stauts = status;
                UserStatusChanged?.Invoke(this, Stauts);
            }
        }

        /// <summary>
        /// 请求业务查询的完成信号
        /// </summary>
        /// <param name="reqKey"></param>
        private void OnQryBusinessFinished(string reqKey)
        {
            // Notices carrying any other key are ignored, including keys from earlier queries on
            // this account and from other callers of the shared manager.
            if (reqKey == reqBusinessKey)
            {
                reqBusinessFinishedEvent.Set();
            }
        }

        /// <summary>
        /// 生成唯一码
        /// </summary>
        /// <returns></returns>
        private string GenerateUniqKey()
        {
            // Each call returns a new GUID in its default string form, so every ReqBusiness call
            // gets a distinct key.
            return Guid.NewGuid().ToString();
        }
        #endregion

        #region Event
        /// <summary>
        /// 用户登录登录中的通知函数
        /// </summary>
        public Action<UserBase, TaskPoolNotice, UserStatus> LoginingNotify = null;
        /// <summary>
        /// 用户状态改变的挂钩函数
        /// </summary>
        public Action<UserBase, UserStatus> UserStatusChanged = null;
        #endregion
    }
}

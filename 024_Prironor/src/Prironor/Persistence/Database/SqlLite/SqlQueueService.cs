/*
 * Queues SQLite operations from any caller and replays them one at a time on a single background
 * thread. Add, Delete and Update each wrap their arguments in a SqlOperation and pass it to
 * AddSqlObj, which enqueues it and signals the AutoResetEvent. Recv dequeues each operation,
 * dispatches on flagtype to the matching SqlApiService call, and blocks on the event when the
 * queue is empty. Select, AddSync and UpdateSync skip the queue and call SqlApiService directly on
 * the caller's thread, so they are not ordered with writes still waiting in the queue. Dispose
 * clears mRun and wakes the worker so its loop can end.
 */
using System;
using System.Collections.Concurrent;
using System.Threading;
using Prironor.DataModel.Interface;
using Prironor.Log;

namespace Prironor.Persistence.Database.SqlLite
{
    public class SqlQueueService : IDisposable
    {
        /// <summary>
        /// The single shared instance. Recv reads the run flag, the queue and the lock object
        /// through this field rather than through its own instance.
        /// </summary>
        private static SqlQueueService mInstance;
        /// <summary>
        /// Loop condition for Recv; the constructor sets it to true and Dispose sets it to false.
        /// </summary>
        private bool mRun = false;
        /// <summary>
        /// Holds pending operations in FIFO order; AddSqlObj enqueues and Recv dequeues.
        /// </summary>
        public ConcurrentQueue<SqlOperation> SqlQueue;
        private Thread mThread;
        /// <summary>
        /// Wakes Recv when work arrives. It is auto-reset, so one Set releases one WaitOne and then
        /// rearms. Dispose sets it to null, after which AddSqlObj no longer signals and Recv polls
        /// with Sleep instead.
        /// </summary>
        private AutoResetEvent mAEvent;

        //[WIL-2199]Database Class GetInstance 
        public static SqlQueueService GetInstance() 
        {
            // Creating the instance also starts the worker thread, so the first call to
            // GetInstance begins processing.
            if (mInstance == null)
            {
                mInstance = new SqlQueueService();
            }

            return mInstance;
        }

        /// <summary>
        /// Only forwards its arguments to SqlApiService; the queue needs no setup of its own,
        /// because the constructor has already started the worker.
        /// </summary>
        public void InitSqlService(IProtfTradDataService protfTradeDataService, ISqlCallback sqlCb)
        {
            SqlApiService.GetInstance().InitSqlLiteService(protfTradeDataService, sqlCb);
        }

        private SqlQueueService()
        {
            SqlQueue = new ConcurrentQueue<SqlOperation>();
            mRun = true;
            mAEvent = new AutoResetEvent(false);
            // The worker runs Recv; as a background thread it does not keep the process alive at
            // exit.
            mThread = new Thread(Recv);
            mThread.IsBackground = true;
            // Recv leaves at once while mInstance is null, so the instance is published before the
            // worker starts.
            mInstance = this;
            mThread.Start();
        }

        /// <summary>
        /// Cannot run while mInstance still references the object. It wakes the worker through
        /// Dispose, then waits for Recv to return.
        /// </summary>
        ~SqlQueueService()
        {
            Dispose();
            mThread.Join();
        }

        /// <summary>
        /// Clears the run flag before setting the event, so a Recv blocked in WaitOne wakes, sees
        /// mRun false and leaves. A second call does nothing further because the event is already
        /// null.
        /// </summary>
        public void Dispose()
        {
            mRun = false;
            if(mAEvent != null)
            {
                mAEvent.Set();
                mAEvent.Dispose();
                mAEvent = null;
            }
        }

        /// <summary>
        /// Each pass of the loop takes at most one operation and runs it to completion before the
        /// next is dequeued.
        /// </summary>
        private void Recv()
        {
            try
            {
                while (mInstance != null && mInstance.mRun)
                {
                    // The lock is held for the whole pass, including the wait on an empty queue.
                    lock (mInstance.mThread)
                    {
                        SqlOperation sqlobj = null;
                        if (mInstance.SqlQueue.TryDequeue(out sqlobj))
                        {
                            if (sqlobj == null)
                            {
                                // AddSqlObj already refuses null, so this only catches nulls
                                // placed directly on the public SqlQueue.
                                continue;
                            }
                            // OperationType is cast back to int because SqlApiService takes the
                            // table type as an int. The results of these calls are discarded, and
                            // a flagtype with no case is dequeued and dropped.
                            switch (sqlobj.flagtype)
                            {
                                case Prironor.DataModel.Interface.SqlType.ADD:
                                    SqlApiService.GetInstance().Add(sqlobj.obj, sqlobj.account, (int)sqlobj.OperationType);
                                    break;
                                case Prironor.DataModel.Interface.SqlType.DELETE:
                                    SqlApiService.GetInstance().Delete(sqlobj.obj, sqlobj.account, (int)sqlobj.OperationType);
                                    break;
                                case Prironor.DataModel.Interface.SqlType.UPDATE:
                                    SqlApiService.GetInstance().UpDate(sqlobj.obj, sqlobj.account, (int)sqlobj.OperationType);
                                    break;
                                case Prironor.DataModel.Interface.SqlType.SELECT:
                                    // A queued SELECT passes null as the extra argument and its
                                    // result is lost; callers that need rows use Select instead.
                                    SqlApiService.GetInstance().Select(sqlobj.account, (int)sqlobj.OperationType, null);
                                    break;
                                case Prironor.DataModel.Interface.SqlType.RESET:
                                    SqlApiService.GetInstance().Clearing(sqlobj.obj, sqlobj.account, (int)sqlobj.OperationType);
                                    break;
                            }
                        }
                        else
                        {
                            if (mAEvent == null)
                            {
                                //SendQueue_DispatchService若傳入太多需要跑dispatcher resouce, 可能吃滿cpu, 故這裡要等候一下
                                Thread.Sleep(5);
                            }
                            else
                            {
                                // Blocks until AddSqlObj or Dispose sets the event. Because the
                                // event is auto-reset, three enqueues made before the wait
                                // collapse into one wake-up; the loop then drains all three, one
                                // per pass, and waits again only when TryDequeue fails.
                                mAEvent.WaitOne();
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // An exception from any dispatched call ends the loop; it is logged, the thread
                // returns, and operations still queued stay there.
                NLogger.LogSysError(e, "");
            }
        }

        /// <summary>
        /// Null is ignored. The item is enqueued before Set, so a woken worker finds it.
        /// </summary>
        public void AddSqlObj(SqlOperation e)
        {
            if(e == null)
            {
                return;
            }

            SqlQueue.Enqueue(e);

            if (mAEvent != null)
            {
                mAEvent.Set();
            }
        }

        /// <summary>
        /// tableType is cast to ObjType with no range check, and Recv casts it back, so any int,
        /// for example 7, reaches SqlApiService unchanged.
        /// </summary>
        public void Add(object obj, string account, int tableType)
        {
            SqlOperation temp = new SqlOperation();
            temp.flagtype = Prironor.DataModel.Interface.SqlType.ADD;
            temp.obj = obj;
            temp.account = account;
            temp.OperationType = (Prironor.DataModel.Interface.ObjType)tableType;

            AddSqlObj(temp);
        }


        /// <summary>
        /// Queued like Add, with flagtype DELETE.
        /// </summary>
        public void Delete(object obj, string account, int tableType)
        {
            SqlOperation temp = new SqlOperation();
            temp.flagtype = Prironor.DataModel.Interface.SqlType.DELETE;
            temp.obj = obj;
            temp.account = account;
            temp.OperationType = (Prironor.DataModel.Interface.ObjType)tableType;

            AddSqlObj(temp);
        }

        /// <summary>
        /// Queued like Add, with flagtype UPDATE.
        /// </summary>
        public void Update(object obj, string account, int tableType)
        {
            SqlOperation temp = new SqlOperation();
            temp.flagtype = Prironor.DataModel.Interface.SqlType.UPDATE;
            temp.obj = obj;
            temp.account = account;
            temp.OperationType = (Prironor.DataModel.Interface.ObjType)tableType;
            AddSqlObj(temp);
        }

        /// <summary>
        /// Runs synchronously on the caller's thread and returns SqlApiService's result directly.
        /// </summary>
        public object Select(string account, int tableType, object addition = null)
        {
            return SqlApiService.GetInstance().Select(account, tableType, addition);
        }

        /// <summary>
        /// Returns SqlApiService's int result on the caller's thread, without waiting for
        /// operations still queued.
        /// </summary>
        public int AddSync(object obj, string account, int tableType)
        {
            return SqlApiService.GetInstance().Add(obj, account, tableType);
        }

        public int UpdateSync(object obj, string account, int tableType)
        {
            return SqlApiService.GetInstance().UpDate(obj, account, tableType);
        }
    }
}

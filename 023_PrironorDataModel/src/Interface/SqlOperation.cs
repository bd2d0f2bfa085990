namespace Prironor.DataModel.Interface
{
    /// <summary>
    /// sql数据库有关的操作
    /// </summary>
    public class SqlOperation
    {
        /// <summary>
        /// Fills every field in one step, so a record made this way is ready to queue for the
        /// account without further setup.
        /// </summary>
        public SqlOperation(string Account, object Obj, SqlType sqltype, ObjType objtype)
        {
            account = Account;
            obj = Obj;
            flagtype = sqltype;
            OperationType = objtype;
        }
        /// <summary>
        /// Leaves account and obj null, and flagtype and OperationType at their enum zero value,
        /// until the caller sets them.
        /// </summary>
        public SqlOperation()
        {

        }
        /// <summary>
        /// Account the operation belongs to; it is not checked for null or empty here.
        /// </summary>
        public string account { get; set; }
        /// <summary>
        /// Object to be written. Its runtime type is expected to match OperationType, but nothing
        /// here enforces that.
        /// </summary>
        public object obj { get; set; }
        /// <summary>
        ///sql数据库操作类型 0.新增 1.修改 2.删除 3.替换 
        /// </summary>
        public SqlType flagtype { get; set; }

        /// <summary>
        ///操作的对象类型 1 用户 2 合约 3 bar K线
        /// </summary>
        public ObjType OperationType { get; set; }

    }
}

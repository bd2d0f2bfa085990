/*
 * Holds one row of the UserOperateInfo table: each property reads and writes its own backing field
 * with no checks, so null strings and any int value pass through unchanged.
 */
namespace Prironor.Persistence.Database.SqlLite
{
    public class UserOperateInfo
    {
        private string id;

        /// <summary>
        /// Matches the table's Date column, which the 30-day purge in CreateDBService compares
        /// against Unix seconds.
        /// </summary>
        private int date;

        private string info;

        private string remark;

        private int onLineTime;

        /// <summary>
        /// Maps to the table's BOOLEAN Upload column, which SQLite stores as an integer.
        /// </summary>
        private bool upload;

        public string ID
        {
            get
            {
                return id;
            }
            set
            {
                id = value;
            }
        }

        public int Date
        {
            get
            {
                return date;
            }
            set
            {
                date = value;
            }
        }
        public string Info
        {
            get
            {
                return info;
            }
            set
            {
                info = value;
            }
        }
        public string Remark
        {
            get
            {
                return remark;
            }
            set
            {
                remark = value;
            }
        }
        public int OnLineTime
        {
            get
            {
                return onLineTime;
            }
            set
            {
                onLineTime = value;
            }
        }
        public bool Upload
        {
            get
            {
                return upload;
            }
            set
            {
                upload = value;
            }
        }
    }
}

/*
 * Holds one MySQL account as a flat record: host and login name, one text flag per global
 * privilege, resource limits, and authentication and password state. Property names follow the
 * column names of MySQL's mysql.user table. Implementing INodeProperty lets an instance sit in the
 * property lists of the overview models.
 */
using System;

namespace PELLANIA.MySQL.Models
{
    /// <summary>
    /// DataBaseUserInfo：数据库用户信息
    /// </summary>
    public class DataBaseUserInfo : PELLANIA.Common.Base.Interfaces.INodeProperty
    {
        /// <summary>
        /// host
        /// </summary>
        public string Host { get; set; }
        /// <summary>
        /// 登录名
        /// </summary>
        public string User { get; set; }
        /// <summary>
        /// Each *_priv property holds MySQL's 'Y' or 'N' flag as text, so callers test for "Y"
        /// rather than treat it as a bool.
        /// </summary>
        public string Select_priv { get; set; }
        public string Insert_priv { get; set; }
        public string Update_priv { get; set; }
        public string Delete_priv { get; set; }
        public string Create_priv { get; set; }
        public string Drop_priv { get; set; }
        public string Reload_priv { get; set; }
        public string Shutdown_priv { get; set; }
        public string Process_priv { get; set; }
        public string File_priv { get; set; }
        public string Grant_priv { get; set; }
        public string References_priv { get; set; }
        public string Index_priv { get; set; }
        public string Alter_priv { get; set; }
        public string Show_db_priv { get; set; }
        public string Create_tmp_table_priv { get; set; }
        public string Lock_tables_priv { get; set; }
        public string Execute_priv { get; set; }
        public string Repl_slave_priv { get; set; }
        public string Create_view_priv { get; set; }
        public string Show_view_priv { get; set; }
        public string Alter_routine_priv { get; set; }
        public string Create_user_priv { get; set; }
        public string Event_priv { get; set; }
        public string Trigger_priv { get; set; }
        public string Create_tables_priv { get; set; }

        /// <summary>
        /// In MySQL the first three limits are counts per hour, max_user_connections caps
        /// simultaneous connections, and 0 means no limit.
        /// </summary>
        public int max_questions { get; set; }

        public int max_updates { get; set; }

        public int max_connections { get; set; }

        public int max_user_connections { get; set; }

        public string plugin { get; set; }

        /// <summary>
        /// Holds the credential value produced by the plugin named above, not a plain password.
        /// </summary>
        public string authentication_string { get; set; }
        public string password_expired { get; set; }

        public DateTime password_last_changed { get; set; }

        public string account_locked { get; set; }
    }
}

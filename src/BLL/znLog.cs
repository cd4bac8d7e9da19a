/*
 * Inserts one operation-log row per call, opening its own connection from the "ConnectionString"
 * entry and letting the database stamp AddTime with now().
 */
using System;
using System.Configuration;
using MySqlConnector;

namespace VALTERO.BLL
{
    /// <summary>
    /// znLog 操作日志业务逻辑
    /// </summary>
    public class znLog
    {
        #region 写入日志
        /// <summary>
        /// 写入一条操作日志
        /// </summary>
        /// <param name="bookID">账本ID</param>
        /// <param name="userName">操作账户</param>
        /// <param name="log">操作日志</param>
        public void Add(int bookID, string userName, string log)
        {
            // Both using blocks dispose the command and connection on exit, so a connection is
            // held only for this single insert.
            using (MySqlConnection conn = new MySqlConnection(ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
            using (MySqlCommand cmd = new MySqlCommand("insert into znLog (BookID, UserName, Log, AddTime) values (@BookID, @UserName, @Log, now())", conn))
            {
                cmd.Parameters.AddWithValue("@BookID", bookID);
                cmd.Parameters.AddWithValue("@UserName", userName);
                cmd.Parameters.AddWithValue("@Log", log);
                conn.Open();
                // Failures from Open or the insert propagate to the caller unhandled.
                cmd.ExecuteNonQuery();
            }
        }
        #endregion
    }
}

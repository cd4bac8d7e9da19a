/*
 * Reads user accounts and per-user permission rows from MySQL, with every query going through the
 * private Query helper that fills a new DataTable. GetModel maps the first row matching a name and
 * password to the model entity. GetUserInfor joins permission labels to the user by ID, name and
 * password together. GetUserInforByCache puts an HttpRuntime.Cache entry in front of that join.
 */
using System;
using System.Configuration;
using System.Data;
using System.Web;
using MySqlConnector;

namespace VALTERO.BLL
{
    /// <summary>
    /// znUser 用户业务逻辑
    /// </summary>
    public class znUser
    {
        #region 用户信息
        /// <summary>
        /// 系统管理员（Purview 为 0）的数量
        /// </summary>
        public int RootTotal()
        {
            // count(*) always yields one row, so Rows[0][0] exists even when no account has
            // Purview 0.
            return Convert.ToInt32(Query("select count(*) from znUser where Purview = 0").Rows[0][0]);
        }

        /// <summary>
        /// 按用户名称与密码获取用户，不存在时返回 null
        /// </summary>
        /// <param name="userName">用户名称</param>
        /// <param name="userPwd">用户密码</param>
        public VALTERO.Model.znUser GetModel(string userName, string userPwd)
        {
            DataTable dt = Query("select ID, UserName, UserPwd, Purview, BookID from znUser where UserName = @UserName and UserPwd = @UserPwd",
                new MySqlParameter("@UserName", userName), new MySqlParameter("@UserPwd", userPwd));
            // A name and password pair with no match returns null, so callers must check before
            // use.
            if (dt.Rows.Count == 0)
            {
                return null;
            }
            // If several rows match, only the first is mapped.
            DataRow row = dt.Rows[0];
            VALTERO.Model.znUser model = new VALTERO.Model.znUser();
            model.ID = Convert.ToInt32(row["ID"]);
            model.UserName = row["UserName"].ToString();
            model.UserPwd = row["UserPwd"].ToString();
            model.Purview = Convert.ToInt32(row["Purview"]);
            model.BookID = Convert.ToInt32(row["BookID"]);
            return model;
        }
        #endregion

        #region 用户权限
        /// <summary>
        /// 获取用户权限表（LabelName, ActionList）
        /// </summary>
        /// <param name="id">用户编号</param>
        /// <param name="userName">用户名称</param>
        /// <param name="userPwd">用户密码</param>
        public DataTable GetUserInfor(int id, string userName, string userPwd)
        {
            return Query("select l.LabelName, l.ActionList from znUserLevel l inner join znUser u on u.ID = l.UserID where u.ID = @ID and u.UserName = @UserName and u.UserPwd = @UserPwd",
                new MySqlParameter("@ID", id), new MySqlParameter("@UserName", userName), new MySqlParameter("@UserPwd", userPwd));
        }

        /// <summary>
        /// 从缓存获取用户权限表，缓存中没有时读取数据库
        /// </summary>
        /// <param name="id">用户编号</param>
        /// <param name="userName">用户名称</param>
        /// <param name="userPwd">用户密码</param>
        public DataTable GetUserInforByCache(int id, string userName, string userPwd)
        {
            // All three values go into the key, so "znUserInfor_5_ann_x" for id 5, name "ann",
            // password "x"; a changed password misses the old entry and queries again.
            string key = "znUserInfor_" + id + "_" + userName + "_" + userPwd;
            DataTable dt = HttpRuntime.Cache[key] as DataTable;
            if (dt == null)
            {
                dt = GetUserInfor(id, userName, userPwd);
                // Empty tables are cached too, so a user without permission rows is not re-queried
                // while the entry remains.
                HttpRuntime.Cache.Insert(key, dt);
            }
            return dt;
        }
        #endregion

        #region 数据访问
        /// <summary>
        /// 执行查询并返回结果表
        /// </summary>
        private static DataTable Query(string sql, params MySqlParameter[] parms)
        {
            using (MySqlDataAdapter da = new MySqlDataAdapter(sql, ConfigurationManager.ConnectionStrings["ConnectionString"].ConnectionString))
            {
                // The parameters are attached before Fill, which opens and closes the adapter's
                // connection itself.
                da.SelectCommand.Parameters.AddRange(parms);
                DataTable dt = new DataTable();
                da.Fill(dt);
                return dt;
            }
        }
        #endregion
    }
}

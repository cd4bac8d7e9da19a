using System;

namespace VALTERO.Model
{
    /// <summary>
    /// znUser 用户实体
    /// </summary>
    public class znUser
    {
        #region 实体属性
        /// <summary>
        /// 用户编号
        /// </summary>
        public int ID { get; set; }
        /// <summary>
        /// 用户名称
        /// </summary>
        public string UserName { get; set; }
        /// <summary>
        /// 用户密码
        /// </summary>
        public string UserPwd { get; set; }
        /// <summary>
        /// 用户权限 0 为系统管理员，不检查操作权限
        /// </summary>
        public int Purview { get; set; }
        /// <summary>
        /// 账本ID
        /// </summary>
        public int BookID { get; set; }
        #endregion
    }
}

using System;
using System.Configuration;

namespace VALTERO.KIT
{
    /// <summary>
    /// znConfig 配置读取
    /// </summary>
    public class znConfig
    {
        #region 配置读取
        /// <summary>
        /// 读取 web.config appSettings 的整数值，不存在或无法转换时返回 0
        /// </summary>
        public static int GetConfigInt(string key)
        {
            return znConvert.ObjToInt(ConfigurationManager.AppSettings[key], 0);
        }
        #endregion
    }
}

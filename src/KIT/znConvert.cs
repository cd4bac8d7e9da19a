/*
 * Converts loose values to int or bool, returning the caller's default instead of throwing on null
 * or unparseable input.
 */
using System;

namespace VALTERO.KIT
{
    /// <summary>
    /// znConvert 类型转换
    /// </summary>
    public class znConvert
    {
        #region 类型转换
        /// <summary>
        /// 对象转换为整数，为空或无法转换时返回默认值
        /// </summary>
        public static int ObjToInt(object obj, int defValue)
        {
            int result;
            // The text is trimmed first, so " 42 " gives 42, while "4.2" or "abc" return defValue.
            if (obj != null && int.TryParse(obj.ToString().Trim(), out result))
            {
                return result;
            }
            return defValue;
        }

        /// <summary>
        /// 字符串转换为布尔值，为空或无法转换时返回默认值
        /// </summary>
        public static bool StrToBool(string str, bool defValue)
        {
            bool result;
            // Only "true" or "false", in any letter case, parse; "1" or "yes" return defValue.
            if (str != null && bool.TryParse(str.Trim(), out result))
            {
                return result;
            }
            return defValue;
        }
        #endregion
    }
}

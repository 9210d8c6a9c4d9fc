/*
 * Static helpers that read a cell value from a DataRow as a string, pass it through an optional
 * ITransferor chain, and parse it into a nullable number, date, boolean or Guid. Every typed
 * method has a DataRow overload that looks up the column by name and hands the string to a string
 * overload, which runs the transferor and then TryParse. Missing columns, DBNull, null or empty
 * text after transformation, and text that does not parse all give null, so callers get one signal
 * for both absent and invalid input.
 */
using System;
using System.Data;
using System.Linq;
using System.Security.Cryptography;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 实现转换操作
    /// </summary>
    public static class Transform
    {
        #region private opearte
        /// <summary>
        /// 通过依次执行各个转换操作完成将源字符串转换为目标字符串
        /// </summary>
        /// <param name="pSource">源字符串</param>
        /// <param name="pTransferor">转换器,<see cref="ITransferor"/></param>
        /// <returns>目标字符串</returns>
        private static string DoTransformation(string pSource, ITransferor pTransferor)
        {
            // A null transferor leaves the string unchanged. Otherwise the transferor runs its own
            // chain, from the innermost previous transferor outwards.
            if (pTransferor != null)
            {
                return pTransferor.Transfer(pSource);
            }
            return pSource;
        }
        #endregion

        #region GetString
        /// <summary>
        /// 从DataRow中根据列名(映射出来的名称)取得相对应的值
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pColumnName">列名</param>
        /// <returns>相对应的值</returns>
        public static string GetStringValueFrom(DataRow pDataRow, string pColumnName)
        {
            // Returns null when the row is null, the name is null or empty, the table has no such
            // column, or the value is DBNull; otherwise returns ToString of the stored value.
            if (pDataRow != null && !string.IsNullOrEmpty(pColumnName)
                &&
                pDataRow.Table.Columns.Contains(pColumnName)
                &&
                pDataRow[pColumnName] != DBNull.Value)
            {
                return pDataRow[pColumnName].ToString();
            }
            return null;
        }

        /// <summary>
        /// 将DataRow中根据列名(映射出来的名称)取得相对应的值取出并经过相应的转换器将其转换
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>转换后的字符串</returns>
        public static string ToString(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return DoTransformation(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }

        /// <summary>
        /// Applies only the transferor to a string that has already been extracted. A null source
        /// stays null unless the transferor maps it to something else.
        /// </summary>
        public static string ToString(string pSource, ITransferor pTransferor)
        {
            return DoTransformation(pSource, pTransferor);
        }
        #endregion
        #region ToInt64

        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为Int64类型
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的长整形数字，否则返回null</returns>
        public static long? ToInt64(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            // The DataRow overloads here and below only extract the string and hand it on, so all
            // conversion rules live in the string overloads.
            return ToInt64(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }
        /// <summary>
        /// 将对应的值并转换为Int64类型
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的长整形数字，否则返回null</returns>
        public static long? ToInt64(string pSource, ITransferor pTransferor)
        {
            // The transferor runs before the emptiness check, so a TrimTransferor turns "  " into
            // null and this method returns null without trying to parse.
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                long value = 0;
                // TryParse uses the current culture. Out-of-range text gives null, so
                // "9223372036854775808" yields null rather than an exception.
                if (long.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToInt32

        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为Int32类型
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>返回相对应的整形数字，否则返回null</returns>
        public static int? ToInt32(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToInt32(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }

        /// <summary>
        /// 将对应的值并转换为Int32类型
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的整形数字，否则返回null</returns>
        public static int? ToInt32(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                int value = 0;
                // "2147483648" is outside the int range and returns null, while " 12" parses
                // because default integer parsing allows surrounding whitespace.
                if (int.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion
        #region ToInt16

        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为Int16类型
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的这是数字，否则返回null</returns>
        public static short? ToInt16(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToInt16(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }
        /// <summary>
        /// 将对应的值并转换为Int16类型
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的长短整形数字，否则返回null</returns>
        public static short? ToInt16(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                short value = 0;
                // The range is -32768 to 32767, so "40000" returns null.
                if (short.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToDouble
        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为双精度浮点数
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的双精度浮点数，否则返回null</returns>
        public static double? ToDouble(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToDouble(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }
        /// <summary>
        /// 将对应的字符串并转换为双精度浮点数
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的浮点数，否则返回null</returns>
        public static double? ToDouble(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                double value = 0;
                // Decimal and thousands separators follow the current culture, so the same text
                // can parse differently under different thread cultures.
                if (double.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToSingle
        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为单精度浮点数
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的单精度浮点数，否则返回null</returns>
        public static float? ToSingle(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToSingle(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }
        /// <summary>
        /// 将对应的字符串并转换为单精度浮点数
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的浮点数，否则返回null</returns>
        public static float? ToSingle(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                float value = 0;
                if (float.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToDateTime
        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为时间
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的日期，否则返回null</returns>
        public static DateTime? ToDateTime(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToDateTime(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }
        /// <summary>
        /// 将对应的字符串并转换为日期
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的日期，否则返回null</returns>
        public static DateTime? ToDateTime(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                DateTime value = DateTime.MinValue;
                // The date format follows the current culture. Text that does not parse gives null
                // rather than DateTime.MinValue.
                if (DateTime.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToBoolean
        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为布尔类型
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的布尔类型，否则返回null</returns>
        public static bool? ToBoolean(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToBoolean(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }

        /// <summary>
        ///  将对应的字符串并转换为布尔类型
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的布尔类型，否则返回null</returns>
        public static bool? ToBoolean(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                bool value = false;
                // bool.TryParse accepts only "True" and "False" in any letter case, so "1", "0" or
                // "yes" return null.
                if (bool.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToDecimal
        /// <summary>
        /// 从数据项中根据映射的列名查找对应的值并转换为高精度的浮点型
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的高精度的浮点型，否则返回null</returns>
        public static decimal? ToDecimal(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToDecimal(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }

        /// <summary>
        /// 将对应的字符串并转换为高精度的浮点型
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的高精度的浮点型，否则返回null</returns>
        public static decimal? ToDecimal(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                decimal value;
                // Default decimal parsing accepts a decimal point and thousands separators from
                // the current culture but not exponent notation, so "1E3" returns null.
                if (decimal.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion

        #region ToGuid
        /// <summary>
        ///从数据项中根据映射的列名查找对应的值并转换为Guild类型的实例
        /// </summary>
        /// <param name="pDataRow">数据源,<see cref="DataRow"/></param>
        /// <param name="pMappingColumnName">映射出来的列名</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的日Guild类型的实例，否则返回null</returns>
        public static Guid? ToGuid(DataRow pDataRow, string pMappingColumnName, ITransferor pTransferor)
        {
            return ToGuid(GetStringValueFrom(pDataRow, pMappingColumnName), pTransferor);
        }

        /// <summary>
        /// 将对应的字符串并转换为Guild类型的实例
        /// </summary>
        /// <param name="pSource">需要转换的字符串</param>
        /// <param name="pTransferor">相应的字符串转换器,<see cref="ITransferor"/></param>
        /// <returns>如果转换成功则返回相对应的日Guild类型的实例，否则返回null</returns>
        public static Guid? ToGuid(string pSource, ITransferor pTransferor)
        {
            string process = DoTransformation(pSource, pTransferor);
            if (!string.IsNullOrEmpty(process))
            {
                Guid value;
                // Guid.TryParse accepts the standard hyphenated, braced, parenthesised and plain
                // 32-digit forms; anything else returns null.
                if (Guid.TryParse(process, out value))
                {
                    return value;
                }
            }
            return null;
        }
        #endregion
    }
}

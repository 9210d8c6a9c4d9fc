/*
 * One mapping entry: source and target column names plus flags set by ETLMapping's Add overloads.
 * Clone gives the shallow copy that ETLMapping's getters hand out.
 */
using System;

namespace DALMERO.Infrastructure.Utility.ETCL
{
    public class ETLMappingItem : ICloneable
    {
        public string SourceColumnName
        {
            get;
            set;
        }

        public string TargetColumnName
        {
            get;
            set;
        }

        public bool IsMustExists
        {
            get;
            set;
        }

        public bool CanTermReplace
        {
            get;
            set;
        }

        public bool IsGenerated
        {
            get;
            set;
        }
        public bool IsFromOptionValue
        {
            get;
            set;
        }
        /// <summary>
        /// 如果选择值为Option类型的，则选择值存储到DataItem中的DataValue中，选择值Text存储到OptonName中
        /// </summary>
        public string OptionName
        {
            get;
            set;
        }
        /// <summary>
        /// 是否要转换为维度值
        /// </summary>
        public bool IsDimensions
        {
            get;
            set;
        }
        /// <summary>
        /// 维度的类型
        /// </summary>
        public int DimensionsType
        {
            get;
            set;
        }

        #region ICloneable 成员

        /// <summary>
        /// MemberwiseClone copies each property value; since every property is a string, bool or
        /// int, the copy and the original share nothing that can be changed in place.
        /// </summary>
        public object Clone()
        {
            return this.MemberwiseClone();  //Not Deep-Clone
        }

        #endregion
    }
}

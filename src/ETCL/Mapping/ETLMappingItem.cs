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

        #region ICloneable 成员

        public object Clone()
        {
            return this.MemberwiseClone();  //Not Deep-Clone
        }

        #endregion
    }
}

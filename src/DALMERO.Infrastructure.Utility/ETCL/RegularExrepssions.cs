namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 常用的正则表达式
    /// </summary>
    public static class RegularExrepssions
    {
        /// <see cref="http://www.regular-expressions.info/email.html"/>
        ///  <summary> 
        /// 校验一个字符串是否为邮箱地址 
        /// </summary>         
        /// <remarks> 
        /// Assert.IsFalse(Regex.IsMatch("@hotmail.com", 
        ///     RegularExrepssions.EMail)); 
        ///  </remarks>
        public const string EMail = @"^[_A-Za-z0-9]+(\.[A-Za-z0-9]+)*@[A-Za-z0-9-]+(\.[A-Za-z0-9]+)*(\.[A-Za-z]{2,})$";
        /// <see cref="http://www.regxlib.com/REDetails.aspx?regexp_id=1045"/>
        ///  <summary> 
        /// 检查一个手机号码是否满足规则
        /// </summary>         
        /// <remarks> 
        /// Assert.IsTrue(Regex.IsMatch("13888888888", 
        ///     RegularExrepssions.MobilePhone)); 
        /// Assert.IsFalse(Regex.IsMatch("138888888889", RegularExrepssions.MobilePhone)); 
        /// Assert.IsFalse(Regex.IsMatch("(671)777-6451", 
        ///     RegularExrepssions.MobilePhone)); 
        ///  </remarks>
        public const string MobilePhone = @"^(1)\d{10}$";

       
        /// <summary> 
        /// 身份证.
        ///<remarks>
        ///1、中国的公民身份号码由18位数字组成，分别为地区码(6位)、出生日期码(8位)、顺序码(3位)、校验码(1位)；
        ///2、华侨及外国侨民由15位数字组成，分别为地区码(6位)、出生日期码(6位)、顺序码(3位)
        ///    如果居民身份证号码的第17位数表示性别奇数表示男性，偶数表示女性
        /// </remarks> 
        /// </summary> 
        public const string IDCard = @"^([A-Za-z0-9]{15}|[A-Za-z0-9]{18})$";

        /// <summary> 
        /// 无负数
        /// </summary> 
        /// <remarks> 
        /// Assert.IsTrue(Regex.IsMatch("009988",RegularExrepssions.UINT)); 
        /// Assert.IsFalse(Regex.IsMatch("-009988",RegularExrepssions.UINT));
        /// </remarks>
        public const string UINT = @"^[0-9]+$";
    }
}

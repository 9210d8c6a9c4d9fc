namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 将源数据转换为目标数据的接口
    /// </summary>
    public interface ITransferor
    {
        /// <summary>
        /// 对源数据进行转换
        /// </summary>
        /// <param name="pSource">源数据</param>
        /// <returns>转换后的目标数据</returns>
        string Transfer(string pSource);
    }
}

/*
 * Lower-cases a string after running an optional previous transferor, so instances can be nested
 * into a chain in which the innermost transferor runs first.
 */
namespace DALMERO.Infrastructure.Utility.ETCL.Transferor
{
    /// <summary>
    /// 实现Lower转换
    /// </summary>
    public class LowerTransferor : ITransferor
    {
        /// <summary>
        ///  前一个将要执行的<see cref="ITransferor"/>实例
        /// </summary>
        private ITransferor _previousTransferor;
        /// <summary>
        /// 构造函数
        /// </summary>
        public LowerTransferor() : this(null) { }

        /// <summary>
        /// 构造函数
        /// </summary>
        /// <param name="pPreviousTransferor">传入一个待处理的转换器，其旨在支持添加多个转换器</param>
        public LowerTransferor(ITransferor pPreviousTransferor)
        {
            // Null means there is no previous step; the chain is fixed when the object is
            // constructed.
            _previousTransferor = pPreviousTransferor;
        }

        /// <summary>
        /// 如果存在待处理的转换器则先执行，完成后再执行当前转换
        /// </summary>
        /// <param name="pSource">源字符串</param>
        /// <returns>转换后的字符串</returns>
        public string Transfer(string pSource)
        {
            string target = pSource;
            if (_previousTransferor != null)
            {
                target = _previousTransferor.Transfer(target);
            }
            // A null from the previous step passes through unchanged; ToLower follows the current
            // culture.
            if (target != null)
            {
                target = target.ToLower();
            }
            return target;
        }
    }
}

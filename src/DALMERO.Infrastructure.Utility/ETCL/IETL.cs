namespace DALMERO.Infrastructure.Utility.ETCL
{
    /// <summary>
    /// 表示抽取数据并将其加载到数据仓库的ETL模板
    /// </summary>
    public interface IETL
    {
        /// <summary>
        /// ETL处理过程
        /// </summary>
        /// <param name="pSource">数据源</param>
        /// <param name="pResult">返回处理后的结果集</param>
        /// <returns>是否成功</returns>
        bool Process(object pSource, out ImportingResult pResult);
        /// <summary>
        /// ETL处理向导
        /// </summary>
        ETLMapping Mapping { get;}
    }
}

namespace PipeGallery.View
{
    /// <summary>
    /// 排序的属性
    /// </summary>
    public enum OrderField
    {
        /// <summary>
        /// 按照文件名
        /// </summary>
        FileName,
        /// <summary>
        /// 按照责任人
        /// </summary>
        PersonLiable,
        /// <summary>
        /// 按照时间
        /// </summary>
        CreationTimeUtc,
        /// <summary>
        /// 按照大小
        /// </summary>
        FileSize
    }
}

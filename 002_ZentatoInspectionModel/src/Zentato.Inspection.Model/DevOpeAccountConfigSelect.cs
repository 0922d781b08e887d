namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维账配置下拉框实体类
    /// </summary>
    public class DevOpeAccountConfigSelect
    {
        /// <summary>
        /// 编码
        /// </summary>
        public string code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string name { get; set; }
    }

}

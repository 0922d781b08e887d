namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 盒子摄像头绑定实体类
    /// </summary>
    public class DevAiboxModel
    {
        /// <summary>
        /// 巡检盒编码，外键关联dev_aibox.c_code字段
        /// </summary>
        public string CAiboxCode { get; set; }

        /// <summary>
        /// 摄像头编码（可绑定多个摄像头）
        /// </summary>
        public System.Collections.Generic.List<string> CCameraCode { get; set; }

    }
}

using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 运维账
    /// </summary>
    public class TdevDevOpeAccountSearchModel : BaseSearchModel
    {
        /// <summary>
        /// ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 运维账配置编号
        /// </summary>
        public string C_DevOpeAccountConfigCode { get; set; }

        /// <summary>
        /// 店铺编号
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime? D_Start { get; set; }

        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime? D_End { get; set; }
    }

    /// <summary>
    /// Inherits every search filter and the paging defaults, so a request carries the same store,
    /// config code and D_Start/D_End range as a search, plus DevName and the Mails list.
    /// </summary>
    public class SendDevOpeAccountToEmailModel: TdevDevOpeAccountSearchModel
    {
        /// <summary>
        /// 门店名
        /// </summary>
        public string DevName { get; set; }

        /// <summary>
        /// 邮件 收件人
        /// </summary>
        public List<string> Mails { get; set; }
    }
}

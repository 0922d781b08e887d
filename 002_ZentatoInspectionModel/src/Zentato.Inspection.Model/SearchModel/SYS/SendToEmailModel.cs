using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.SearchModel.SYS
{
    /// <summary>
    /// Mail request for an organisation; orgCode is a non-nullable Guid and defaults to Guid.Empty
    /// when omitted.
    /// </summary>
    public class SendToEmailModel
    {
        /// <summary>
        /// 机构guid
        /// </summary>
        public Guid orgCode { get; set; }

        /// <summary>
        /// 机构名
        /// </summary>
        public string OrgName { get; set; }

        /// <summary>
        /// 邮箱集合
        /// </summary>
        public List<string> Mails { get; set; }
    }
}

/*
 * Records one login event as plain properties: account and user name, login type, client IP,
 * address, browser, OS, role, operation text and license code, plus creation data and a string
 * status.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    public class sysLoginViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_UserName { get; set; }
        public string C_AccountNumber { get; set; }
        /// <summary> 登录类型 </summary>
        public string C_Type { get; set; }
        public string C_IP { get; set; }
        public string C_Address { get; set; }
        public string C_Browser { get; set; }
        public string C_OS { get; set; }
        public string C_Role { get; set; }
        public string C_OperationInfo { get; set; }
        public string C_LicenseCode { get; set; }

        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Status { get; set; }
    }
}

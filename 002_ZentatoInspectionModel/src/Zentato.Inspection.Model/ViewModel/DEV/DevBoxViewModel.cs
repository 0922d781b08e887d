using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
   /// <summary>
   /// Device box view; C_CreateBy is a string here, whereas dev_DevBoxMigrateModel uses a Guid
   /// under the same name. D_CreateOn is non-nullable and defaults to DateTime.MinValue.
   /// </summary>
   public class DevBoxViewModel : BaseViewModel
    {
        /// <summary>
        /// 设备箱id
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 设备箱编码（与CIS一致）
        /// </summary>
        public string C_BoxCode { get; set; }

        /// <summary>
        /// 设备箱名称
        /// </summary>
        public string C_BoxName { get; set; }

        /// <summary>
        /// 设备所属门店商店
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 设备所属门店名称
        /// </summary>
        public string C_DevStoreName { get; set; }

        /// <summary>
        /// 新增人
        /// </summary>
        public string C_CreateBy { get; set; }

        /// <summary>
        /// 新增时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public string C_Creator { get; set; }
    }
}

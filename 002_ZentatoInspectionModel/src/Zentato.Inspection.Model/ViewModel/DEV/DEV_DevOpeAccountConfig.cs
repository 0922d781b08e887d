using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
   /// <summary>
   /// Account config view; C_Config is a single string, so this type does not check its JSON shape.
   /// C_CreateBy defaults to Guid.Empty.
   /// </summary>
   public class DEV_DevOpeAccountConfigModel : BaseViewModel
    {
        /// <summary>
        /// 配置表ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 运营商ID
        /// </summary>
        public string C_DevStoreCode { get; set; }

        /// <summary>
        /// 配置,[{name,label,readDevSpot,devSpot,readValueRange}]
        /// </summary>
        public string C_Config { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人SHENFEN
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
    }
}

using System;

namespace Zentato.Inspection.Model.ViewModel.DEV
{
   /// <summary>
   /// Box migration record; C_CreateBy is a Guid here and defaults to Guid.Empty, unlike the string
   /// in DevBoxViewModel. Store codes and C_BoxNo are strings, so a numeric box number keeps its
   /// leading zeros.
   /// </summary>
   public class dev_DevBoxMigrateModel:BaseViewModel
    {
        /// <summary>
        /// 设备迁移ID
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 设备箱编码
        /// </summary>
        public string C_DevBoxCode { get; set; }

        /// <summary>
        /// 设备箱名称
        /// </summary>
        public string C_DevBoxName { get; set; }

        /// <summary>
        /// 设备箱序号
        /// </summary>
        public string C_BoxNo { get; set; }

        /// <summary>
        /// 上次使用门店code
        /// </summary>
        public string C_LastStoreCode { get; set; }

        /// <summary>
        /// 上次使用门店名称
        /// </summary>
        public string C_LastStoreName { get; set; }

        /// <summary>
        /// 当前使用门店code
        /// </summary>
        public string C_CurrentStoreCode { get; set; }

        /// <summary>
        /// 当前使用门店名称
        /// </summary>
        public string C_CurrentStoreName { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人shenfen
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
    }
}

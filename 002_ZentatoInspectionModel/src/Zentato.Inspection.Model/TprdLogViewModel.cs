using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Stored log entry. C_Code and C_ProductCode are Guids, and C_CreateBy and D_CreateOn are
    /// non-nullable. Unlike most view models here, it has no last-update fields and no status.
    /// </summary>
    public class TprdLogViewModel : BaseViewModel
    {
        /// <summary>
        /// 日志Code
        /// </summary>
        public Guid C_Code { get; set; }


        /// <summary>
        /// 产品Code 对应出入库编号
        /// </summary>
        public Guid C_ProductCode { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        public int I_Type { get; set; }

        /// <summary>
        /// 门店组织Code
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 设备Code
        /// </summary>
        public string C_DeviceCode { get; set; }

        /// <summary>
        /// 点位Code
        /// </summary>
        public string C_SpotCode { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        public string C_AlarmMsg { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
    }
}

/*
 * Input for one product event log entry, with DataAnnotations rules that apply when the model is
 * validated. Required rejects a null C_StoreCode and, by default, an empty or whitespace-only one.
 * StringLength caps the codes at 50 characters and the message and remark at 500, while null
 * optional strings pass. For example, a 51-character C_DeviceCode fails validation and a
 * 50-character one passes.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    public class TprdLogCreateModel : BaseViewModel
    {
        /// <summary>
        /// 产品Code 对应出入库编号
        /// </summary>
        [Required(ErrorMessage = "C_ProductCode is empty")]

        public Guid C_ProductCode { get; set; }

        /// <summary>
        /// 事件类型
        /// </summary>
        [Required(ErrorMessage = "I_Type is empty")]
        public int I_Type { get; set; }

        /// <summary>
        /// 门店组织Code
        /// </summary>
        [Required(ErrorMessage = "C_StoreCode is empty"), StringLength(50)]

        public string C_StoreCode { get; set; }

        /// <summary>
        /// 设备Code
        /// </summary>
        [StringLength(50)]

        public string C_DeviceCode { get; set; }

        /// <summary>
        /// 点位Code
        /// </summary>
        [StringLength(50)]

        public string C_SpotCode { get; set; }

        /// <summary>
        /// 说明
        /// </summary>
        [StringLength(500)]

        public string C_AlarmMsg { get; set; }


        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(500)]

        public string C_Remark { get; set; }



    }
}

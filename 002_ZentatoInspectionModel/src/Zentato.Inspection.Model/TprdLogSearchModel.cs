/*
 * Log search filter extending BaseSearchModel, in which C_StoreCode is required and at most 50
 * characters, so validation rejects a search with no store. Device and spot codes are capped at 50
 * characters and the message text at 500.
 */
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    public class TprdLogSearchModel : BaseSearchModel
    {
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
        

    }
}

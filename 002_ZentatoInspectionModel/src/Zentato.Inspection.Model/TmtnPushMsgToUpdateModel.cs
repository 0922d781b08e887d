/*
 * Carries the four editable codes of a push-target entry (store, person, message type and push
 * type), all as strings. The Display names only label fields for UI and validation messages, and
 * nothing here requires a value or bounds its length.
 */
using System.ComponentModel.DataAnnotations;
using Basic.Enums;

namespace Zentato.Inspection.Model
{
    public class TmtnPushMsgToUpdateModel
    {
        /// <summary>
        /// 巡检门店
        /// </summary>
        [Display(Name = "巡检门店")]
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 推送人员Code
        /// </summary>
        [Display(Name = "推送人员Code")]
        public string C_PushPersonCode { get; set; }

        /// <summary>
        /// 推送类型Code
        /// </summary>
        [Display(Name = "推送类型Code")]
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// 推送方式Code
        /// </summary>
        [Display(Name = "推送方式Code")]
        public string C_PushTypeCode { get; set; }


    }
}

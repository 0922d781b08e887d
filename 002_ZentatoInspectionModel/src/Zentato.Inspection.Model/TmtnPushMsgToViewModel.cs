using System;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// One stored push link, made of a person, a message type and a push method for a store.
    /// C_PushPersonName has no counterpart in the update model, so it cannot be written through
    /// that model.
    /// </summary>
    public class TmtnPushMsgToViewModel : BaseViewModel
    {
        /// <summary>
        /// 推送对象标记关系GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 巡检门店
        /// </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// 推送人员Code
        /// </summary>
        public string C_PushPersonCode { get; set; }
        /// <summary>
        /// 推送人员
        /// </summary>
        public string C_PushPersonName { get; set; }
        /// <summary>
        /// 推送类型Code
        /// </summary>
        public string C_MsgTypeCode { get; set; }
        /// <summary>
        /// 推送方式Code
        /// </summary>
        public string C_PushTypeCode { get; set; }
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

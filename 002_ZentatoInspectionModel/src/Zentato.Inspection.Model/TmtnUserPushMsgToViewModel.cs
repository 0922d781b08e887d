using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// One person's push settings for a store, with all message types and methods as lists.
    /// </summary>
    public class TmtnUserPushMsgToViewModel
    {
        /// <summary>
        /// 巡检门店
        /// </summary>
        public string DevStoreCode { get; set; }

        /// <summary>
        /// 训检人员CODE
        /// </summary>
        public string UserCode { get; set; }

        /// <summary>
        /// 推送类型
        /// </summary>
        public List<string> MsgTypeList { get; set; }

        /// <summary>
        /// 推送方式
        /// </summary>
        public List<string> PushTypeList { get; set; }
    }
}

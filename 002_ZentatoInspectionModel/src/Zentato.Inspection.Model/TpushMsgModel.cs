/*
 * Push-message payload: store, message type, spot, subject, body, device, user and operator
 * details, plus optional attached files.
 */
using System;
using System.Collections.Generic;


namespace Zentato.Inspection.Model
{
    public class TpushMsgModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_MsgTypeCode { get; set; }
        public string C_SpotCode { get; set; }
        public string Subject { get; set; }
        public string Msg { get; set; }
        public string DevNumber { get; set; }
        public string DevName { get; set; }
        public string UserName { get; set; }
        public string UserMobile { get; set; }
        public string DevAddress { get; set; }
        public string DevOpsName { get; set; }
        /// <summary>
        /// Carried as text, not DateTime, so no format is enforced here.
        /// </summary>
        public string CreateOn { get; set; }

        /// <summary>
        /// Both default to 1 when a sender leaves them unset.
        /// </summary>
        public int GenerationType { get; set; } = 1;
        public int msgStatus { get; set; } = 1;
        /// <summary>
        /// Set explicitly to null, so a message without files has no list rather than an empty one.
        /// </summary>
        public List<MessageFile> FileList { get; set; } = null;
    }

    public class MessageFile
    {
        /// <summary>
        /// F-照片，V-视频，L-链接
        /// </summary>
        public string Type { get; set; }
        public string Url { get; set; }
        public string Text { get; set; }
    }
}

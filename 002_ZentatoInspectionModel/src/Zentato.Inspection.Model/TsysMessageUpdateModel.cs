using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
  /// <summary>
  /// Unset members keep the defaults below: generation type 1, message status 0, C_Status "1".
  /// </summary>
  public class TsysMessageUpdateModel
  {
    public string C_ID { get; set; }
    public string C_LicenseCode { get; set; }
    public string C_Content { get; set; }
    public string C_DevStoreCode { get; set; }
    /// <summary>
    /// MsgTypeCode
    /// </summary>
    public string C_MsgTypeCode { get; set; }

    /// <summary>
    /// 1:保险著/事项/进度
    /// </summary>
    public string C_Subject { get; set; }
    /// <summary>
    /// 消息生成时间
    /// </summary>
    public DateTime? D_MsgCreateOn { get; set; }
    /// <summary>
    /// 消息生成方式类型代码 1:系统自动产生", 2:手动产生"
    /// </summary>
    public int? I_GenerationType { get; set; }=1;
    /// <summary>
    /// 消息生成类别代码
    /// </summary>
    public string C_GenerationCode { get; set; }
    /// <summary>
    /// 消息状态 0：新消息", 1：已读消息", 2：已推送消息", 3：删除消息"
    /// </summary>
    public int? I_MsgStatus { get; set; } = 0;
    /// <summary>
    /// status
    /// </summary>
    public string C_Status { get; set; } = "1";
    public string C_Remark { get; set; }
    /// <summary>
    /// Creator and updater IDs are strings here, each paired with a display name field.
    /// </summary>
    public string C_CreateBy { get; set; }
    public string C_Creator { get; set; }
    /// <summary>
    /// D_CreateOn is non-nullable, so an omitted value is DateTime.MinValue.
    /// </summary>
    public DateTime D_CreateOn { get; set; }
    public string C_LastUpdatedBy { get; set; }
    public string C_Modifier { get; set; }
    public DateTime? D_LastUpdatedOn { get; set; }
    /// <summary>
    /// 要删除的文件ID集合
    /// </summary>
    public List<string> DelFile { get; set; } = null;
    /// <summary>
    /// 要增加的文件信息集合
    /// </summary>
    public List<MessageFileViewModel> fileList { get; set; } = null;
  }
}

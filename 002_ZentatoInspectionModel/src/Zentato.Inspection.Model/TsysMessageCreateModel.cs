/*
 * Input for creating a message: license, type, content, an optional user, and a related module and
 * record id.
 */
using System;

namespace Zentato.Inspection.Model
{
  public class TsysMessageCreateModel
  {
    public string C_LicenseCode { get; set; }
    public string C_Type { get; set; }
    public string C_Content { get; set; }
    public Guid? C_UserID { get; set; }
    public string C_RelatedModule { get; set; }
    public string C_RelatedID { get; set; }

  }

}

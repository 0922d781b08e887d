/*
 * License creation input with member and spot counts, a file path and a start and end date.
 */
using System;

namespace Zentato.Inspection.Model
{
  public class TsysLicenseCreateModel
  {
    /// <summary>
    /// This is a Guid here but a string in the license update and view models.
    /// </summary>
    public Guid C_TypeCode { get; set; }
    public string C_Code { get; set; }
    public string C_Name { get; set; }
    public int I_MemberQty { get; set; }
    public int I_SpotQty { get; set; }
    public string C_FilePath { get; set; }
    public DateTime D_StartDate { get; set; }
    public DateTime D_EndDate { get; set; }
    public int? I_Sort { get; set; }
    public string C_Remark { get; set; }

  }
}

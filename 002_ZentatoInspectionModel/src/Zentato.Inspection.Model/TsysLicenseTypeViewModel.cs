/*
 * License type read model that carries the maximum member, spot and file size values as plain
 * ints.
 */
namespace Zentato.Inspection.Model
{
  public class TsysLicenseTypeViewModel : BaseViewModel
  {
    public string C_Code { get; set; }
    public string C_Name { get; set; }
    public int I_MaxMemberQty { get; set; }
    public int I_MaxSpotQty { get; set; }
    public int I_MaxFileSize { get; set; }
    public int? I_Sort { get; set; }
    public string C_Remark { get; set; }

  }
}

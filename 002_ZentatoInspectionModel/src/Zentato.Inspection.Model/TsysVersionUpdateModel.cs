/*
 * Version update input that matches the create model field for field and carries no key.
 */
namespace Zentato.Inspection.Model
{
    public class TsysVersionUpdateModel
    {
        public string C_AppCode { get; set; }
        public string C_VersionCode { get; set; }
        public string C_UpdateContent { get; set; }
        public string C_DownloadURL { get; set; }
    }
}

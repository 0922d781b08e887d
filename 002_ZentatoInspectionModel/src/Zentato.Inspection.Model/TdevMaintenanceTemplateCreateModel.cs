/*
 * Creation input for a maintenance template: name, content, remark and type.
 */
namespace Zentato.Inspection.Model
{
    public class TdevMaintenanceTemplateCreateModel
    {
        public string C_Name { get; set; }
        public string C_Content { get; set; }
        public string C_Remark { get; set; }
        public string C_Type { get; set; }
    }
}

/*
 * Search filter for type codes, adding main code, name, code, value and status to inherited paging
 * settings.
 */
namespace Zentato.Inspection.Model
{ 
    /// <summary>
    /// 类型编码
    /// </summary>
    public class TbdmCodeSearchModel : BaseSearchModel
    {
        public string C_MainCode { get; set; }

        public string C_Name { get; set; }

        public string C_Code { get; set; }

        public string C_Value { get; set; }

        public string C_Status { get; set; }
    }
}

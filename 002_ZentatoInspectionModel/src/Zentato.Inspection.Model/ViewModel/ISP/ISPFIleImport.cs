/*
 * Holds one imported row as seven string cells, each tagged with a Description attribute that
 * gives its column header.
 */
namespace Zentato.Inspection.Model.ViewModel.ISP
{
    public class ISPFIleImport
    {
        /// <summary>
        /// Columns are numbered from 0 in header order: serial number, report type, group name,
        /// equipment, inspection content, content remark and group remark.
        /// </summary>
        [System.ComponentModel.Description("序号")]
        public string Column0
        { get; set; }

        [System.ComponentModel.Description("报表类型")]
        public string Column1
        { get; set; }
        [System.ComponentModel.Description("分组名称")]
        public string Column2
        { get; set; }
        [System.ComponentModel.Description("设备和设施")]
        public string Column3
        { get; set; }
        [System.ComponentModel.Description("巡视检查内容")]
        public string Column4
        { get; set; }
        [System.ComponentModel.Description("巡检内容备注")]
        public string Column5
        { get; set; }
        [System.ComponentModel.Description("分组备注")]
        public string Column6
        { get; set; }
    }
}

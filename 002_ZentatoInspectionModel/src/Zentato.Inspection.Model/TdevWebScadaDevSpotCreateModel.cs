/*
 * Creation input for a measuring point: control and box identifiers, group, an optional formula,
 * unit and sort order, with min, max and alarm thresholds held as strings and an optional list of
 * box codes.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevWebScadaDevSpotCreateModel
    {
        public string C_Name { get; set; }
        /// <summary>
        /// Initialised to false, which is also bool's default; a caller must set it explicitly to
        /// mark a computed point.
        /// </summary>
        public bool IsCalFormula { get; set; } = false;
        public string C_ControlID { get; set; }
        public string C_DevCode { get; set; }
        public string C_DevSpotCode { get; set; }
        public string C_GroupName { get; set; }
        public string C_CalFormula { get; set; }
        public string C_UnitName { get; set; }
        public string C_Type { get; set; }
        public string C_BoxSpot { get; set; }
        public string C_BoxNo { get; set; }
        public string C_StoreCode { get; set; }
        /// <summary>
        /// A plain int sort key; an unset value becomes 0.
        /// </summary>
        public int I_Sort { get; set; }
        /// <summary>
        /// The threshold fields that follow are strings, so a numeric comparison needs parsing by
        /// whoever reads them.
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 箱外温度 最低温度
        /// </summary>
        public string MinValue { get; set; }
        /// <summary>
        /// 箱外温度最高温度
        /// </summary>
        public string MaxValue { get; set; }
        /// <summary>
        /// 风机 最低温度
        /// </summary>
        public string FMinValue { get; set; }
        /// <summary>
        /// 风机 最低温度报警
        /// </summary>
        public string FMaxValue { get; set; }
        /// <summary>
        /// 温度报警
        /// </summary>
        public string AlarmValue { get; set; }
        public string C_Run { get; set; } //用于设施显示的名称
        /// <summary>
        /// 公用数据（限当前企业使用）
        /// </summary>
        public string C_Public { get; set; } //公用数据
        /// <summary>
        /// 【专用】需要修改的箱子数组
        /// </summary>
        public List<string> boxCodeList { get; set; } = null;
    }
}

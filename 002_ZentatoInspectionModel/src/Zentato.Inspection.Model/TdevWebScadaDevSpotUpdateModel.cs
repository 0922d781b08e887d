/*
 * Update input for a measuring point with the creation model's fields minus C_DevCode, plus
 * status, and a small record holding group, box spot, box number and id.
 */
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TdevWebScadaDevSpotUpdateModel
    {
        public string C_Name { get; set; }
        /// <summary>
        /// A plain bool, so an update object cannot express "leave as is"; an unset value reads
        /// false.
        /// </summary>
        public bool IsCalFormula { get; set; } = false;
        public string C_CalFormula { get; set; }
        public string C_ControlID { get; set; }
        public string C_DevSpotCode { get; set; }
        public string C_Type { get; set; }
        public string C_GroupName { get; set; }
        public string C_UnitName { get; set; }
        public string C_BoxSpot { get; set; }
        public string C_BoxNo { get; set; }
        public string C_StoreCode { get; set; }
        /// <summary>
        /// The same holds for I_Sort: an unset value reads 0.
        /// </summary>
        public int I_Sort { get; set; }
        public string C_Run { get; set; } //用于设施显示的名称
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public string MinValue { get; set; }
        public string MaxValue { get; set; }
        public string FMinValue { get; set; }
        public string FMaxValue { get; set; }
        public string AlarmValue { get; set; }
        /// <summary>
        /// 公用数据（限当前企业使用）
        /// </summary>
        public string C_Public { get; set; }//公用数据
        /// <summary>
        /// 【专用】需要修改的箱子数组
        /// </summary>
        public List<string> boxCodeList { get; set; } = null;
    }

    /// <summary>
    /// Carries just the grouping and box fields plus C_ID, a narrow projection of a point.
    /// </summary>
    public class TdevWebScadaDevSpotIsExist
    {
        public string C_GroupName { get; set; }
        public string C_BoxSpot { get; set; }

        public string C_BoxNo { get; set; }
        public string C_ID { get; set; }
    }
}

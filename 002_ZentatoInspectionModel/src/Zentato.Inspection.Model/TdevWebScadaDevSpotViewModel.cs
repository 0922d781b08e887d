using System;

namespace Zentato.Inspection.Model
{
    #region TdevWebScadaDevSpotViewModel

    /// <summary>
    /// 网页脚本：设备测点 输出视图模型
    /// </summary>
    public class TdevWebScadaDevSpotViewModel : BaseViewModel
    {
        #region Property

        /// <summary>
        /// Several members exist only in this output: C_BoxID, C_BoxName and the flags BMinax,
        /// FBMinax and BAlarm have no counterpart in the create or update models. Their values come
        /// from wherever the view is built, not from request input.
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// C_Status below is a char, while the create and update models use string, so it holds
        /// exactly one character. The threshold values stay strings here as in the inputs, so
        /// compare them only after parsing.
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 测量点ID                        ControlID=" B001TEMPVX"
        /// </summary>
        public string C_ControlID { get; set; }

        /// <summary>
        /// 设施测点编号                    C_DevSpotCode="LEVELALARMVX"
        /// </summary>
        public string C_DevSpotCode { get; set; }

        /// <summary>
        /// C_Type is a plain string with no fixed set of values in this type.
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 参数类别                        C_GroupName="描述"
        /// </summary>
        public string C_GroupName { get; set; }

        /// <summary>
        /// 是否计算数据
        /// </summary>
        public bool IsCalFormula { get; set; }

        /// <summary>
        /// 计算公式                        C_CalFormula="1-2"
        /// </summary>
        public string C_CalFormula { get; set; }

        /// <summary>
        /// 计量单位
        /// </summary>
        public string C_UnitName { get; set; }

        /// <summary>
        /// 控制箱测点                      C_BoxSpot="EHRTEMPVA"
        /// </summary>
        public string C_BoxSpot { get; set; }

        /// <summary>
        /// 控制箱ID                        C_BoxID="6473"
        /// </summary>
        public string C_BoxID { get; set; }

        /// <summary>
        /// 箱号                            C_BoxNo="LCAA13"
        /// </summary>
        public string C_BoxNo { get; set; }

        /// <summary>
        /// 控制箱名                        C_BoxName="供冷控制箱"
        /// </summary>
        public string C_BoxName { get; set; }

        /// <summary>
        ///所属设备编码
        /// </summary>
        public string C_StoreCode { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }

        /// <summary>
        /// 创建日期
        /// </summary>
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// 修改人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }

        /// <summary>
        /// 修改时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public char C_Status { get; set; }

        /// <summary>
        /// 箱内温度,上限报警
        /// </summary>
        public bool BMinax { get; set; }

        /// <summary>
        /// 箱外温度,下限报警
        /// </summary>
        public string MinValue { get; set; }

        /// <summary>
        /// 箱外温度,上限报警
        /// </summary>
        public string MaxValue { get; set; }

        /// <summary>
        /// 风机温度
        /// </summary>
        public bool FBMinax { get; set; }

        /// <summary>
        /// 风机温度，下限报警
        /// </summary>
        public string FMinValue { get; set; }

        /// <summary>
        /// 风机温度，上限报警
        /// </summary>
        public string FMaxValue { get; set; }

        /// <summary>
        /// 风机开关状态
        /// </summary>
        public bool BAlarm { get; set; }

        /// <summary>
        /// 风机开关状态报警值
        /// </summary>
        public string AlarmValue { get; set; }

        /// <summary>
        /// 用于设施显示的名称
        /// </summary>
        public string C_Run { get; set; }

        /// <summary>
        /// The shared data field, described in the create and update models as 公用数据（限当前企业使用）.
        /// </summary>
        public string C_Public { get; set; }

        #endregion Property
    }

    #endregion TdevWebScadaDevSpotViewModel
}

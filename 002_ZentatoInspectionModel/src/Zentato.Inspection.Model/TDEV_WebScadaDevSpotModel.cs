using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    #region 实体
    /// <summary>
    /// SCADA测点配置实体
    /// </summary>
    public class TDEV_WebScadaDevSpotEndity
    {
        /// <summary>
        /// 唯一标识GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_DevCode { get; set; }
        /// <summary>
        /// 关联SCADA控件Id  datagrid_24514,datagrid_2125
        /// </summary>
        public string C_ControlID { get; set; }
        /// <summary>
        /// 设备测点编号
        /// </summary>
        public string C_DevSpotCode { get; set; }
        /// <summary>
        /// 是否公共测点 只读测点  1=可控 2=只读测点
        /// </summary>
        public string C_Public { get; set; } = "1";

        /// <summary>
        /// 测点类型
        /// 1 表示SCADA获取测点 00 频率 01 电流 02 直流电压 03相对湿度 04环境温度 05线路温度 06空气温度
        /// 2 表示工作票对应中线信息
        /// </summary>
        public string C_Type { get; set; }

        /// <summary>
        /// 计算公式
        /// </summary>
        public string C_CalFormula { get; set; }

        /// <summary>
        /// 组
        /// </summary>
        public string C_GroupName { get; set; }
        /// <summary>
        /// 组合单元
        /// </summary>
        public string C_UnitName { get; set; }
        /// <summary>
        /// 组合测点
        /// </summary>
        public string C_BoxSpot { get; set; }
        /// <summary>
        /// 盒子内部对应的ID（预备字段 第一版不用）
        /// </summary>
        public string C_BoxID { get; set; }
        /// <summary>
        /// 盒子对应的设备编码
        /// 只有一个0000  单元对应的有1111---5555  _1标识1111对应的盒子
        /// </summary>
        public string C_BoxNo { get; set; }
        /// <summary>
        /// 盒子名称（预备字段 第一版不用）
        /// </summary>
        public string C_BoxName { get; set; }
        /// <summary>
        /// 仓库编号
        /// </summary>
        public string C_StoreCode { get; set; }
        /// <summary>
        /// 运行状态 1运行 2停用
        /// </summary>
        public string C_Run { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 最后更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态 1 可用(默认) 2 禁用 3 删除
        /// </summary>
        public string C_Status { get; set; } = "1";


    }

    #endregion

    #region 搜索实体
    /// <summary>
    /// SCADA测点配置搜索实体
    /// </summary>
    public class TdevWebScadaSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 唯一标识GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_DevCode { get; set; }

    }
    #endregion

    #region 测点历史数据搜索实体
    /// <summary>
    /// 测点历史数据通知模型
    /// </summary>
    public class SendSpotSeriesEmailModel : DevSpotSeriesSearchModel
    {
        /// <summary>
        /// 派出所/换综所
        /// </summary>
        public string DevName { get; set; }
        /// <summary>
        /// 邮件地址
        /// </summary>
        public List<string> Mails { get; set; }
    }

    /// <summary>
    /// 测点历史数据搜索实体
    /// </summary>
    public class DevSpotSeriesSearchModel : BaseSearchModel
    {
        /// <summary>
        /// 测点编号列表
        /// </summary>
        public string[] point { get; set; }
        /// <summary>
        /// 开始时间
        /// </summary>
        public DateTime start { get; set; }
        /// <summary>
        /// 结束时间
        /// </summary>
        public DateTime end { get; set; }
    }
    #endregion

    #region 设备测点数据实体
    /// <summary>
    /// 设备测点数据列表
    /// </summary>
    public class LightDevSpotList
    {
        /// <summary>
        /// 模块ID
        /// </summary>
        public string ModuleId { get; set; }
        /// <summary>
        /// 时间戳
        /// </summary>
        public string TimeStamp { get; set; }
        /// <summary>
        /// 设备状态
        /// </summary>
        public int Status { get; set; }
        /// <summary>
        /// 连接状态
        /// </summary>
        public int ConnState { get; set; }
        /// <summary>
        /// 连接状态时间戳
        /// </summary>
        public string ConnStateTimestamp { get; set; }
        /// <summary>
        /// 测点列表
        /// </summary>
        public IEnumerable<LightDevSpot> DevSpots { get; set; }
    }

    /// <summary>
    /// 设备测点数据
    /// </summary>
    public class LightDevSpot
    {
        /// <summary>
        /// 测点名称
        /// </summary>
        public string Name { get; set; }
        /// <summary>
        /// 测点值
        /// </summary>
        public double? Value { get; set; }
        /// <summary>
        /// 数据类型
        /// </summary>
        public int DataType { get; set; }
    }
    #endregion

    #region 更新实体
    /// <summary>
    /// SCADA测点配置更新实体
    /// </summary>
    public class TdevWebScadaUpdateModel
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_DevCode { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }


    }
    #endregion

    #region 视图实体
    /// <summary>
    /// SCADA测点配置视图实体
    /// </summary>
    public class TdevWebScadaViewModel : BaseViewModel
    {
        #region 基础属性
        /// <summary>
        /// 唯一标识GUID
        /// </summary>
        public string C_ID { get; set; }
        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }
        /// <summary>
        /// 设备编码
        /// </summary>
        public string C_DevCode { get; set; }
        /// <summary>
        /// 内容
        /// </summary>
        public string C_Content { get; set; }
        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }

        /// <summary>
        /// 创建人
        /// </summary>
        public Guid C_CreateBy { get; set; }
        /// <summary>
        /// 创建时间
        /// </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary>
        /// 最后更新人
        /// </summary>
        public Guid? C_LastUpdatedBy { get; set; }
        /// <summary>
        /// 最后更新时间
        /// </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// 状态 ('1' 启用，'2' 禁用,'3'删除）
        /// </summary>
        public char C_Status { get; set; }

        #endregion
    }
    #endregion

}

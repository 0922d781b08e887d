using System;

namespace Zentato.Inspection.Model.ViewModel.LGS
{
    /// <summary>
    /// Component of a large screen. Ids and status are strings, so status checks compare text such
    /// as "0", not numbers. D_CreateOn is not nullable and reads as DateTime.MinValue until set.
    /// </summary>
    public class LargeScreenControlViewModel : BaseViewModel
    {
        /// <summary> 主键Id </summary>
        public string C_ID { get; set; }
        /// <summary> 大屏编码 </summary>
        public string C_LargeScreenCode { get; set; }
        /// <summary> 组件Id </summary>
        public string C_ControlID { get; set; }
        /// <summary> 组件名称 </summary>
        public string C_ControlName { get; set; }
        /// <summary>
        /// 组件类型，wsv1.WebsocketMsg 请求监听客户端传递的方法，传进来的是函数内容，不需要拼接){}
        /// </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// Display text for C_Type. Nothing here keeps it in step with C_Type, so set it whenever
        /// C_Type is set or changed.
        /// </summary>
        public string C_TypeName { get; set; }
        /// <summary> 组件脚本 </summary>
        public string C_Script { get; set; }
        /// <summary> 组件样式 </summary>
        public string C_Style { get; set; }
        /// <summary>
        /// 界面模板 
        /// </summary>
        public string C_Template { get; set; }
        /// <summary> 组件密码 </summary>
        public string C_Password { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        /// <summary> 创建人Code </summary>
        public string C_CreateBy { get; set; }
        /// <summary> 创建时间 </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary> 创建人 </summary>
        public string C_Creator { get; set; }
        /// <summary> 修改人Code </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary> 修改时间 </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary> 修改人 </summary>
        public string C_Modifier { get; set; }
        /// <summary> 状态(0=启用，1=禁用，2=已删除) </summary>
        public string C_Status { get; set; }
    }

    /// <summary>
    /// Method attached to a component, linked through C_ControlCode. Store and box are each held
    /// twice, as a code and as a display name, and the two are not tied together.
    /// </summary>
    public class LargeScreenEventViewModel : BaseViewModel
    {
        /// <summary> 主键Id </summary>
        public string C_ID { get; set; }
        /// <summary> 组件编码 </summary>
        public string C_ControlCode { get; set; }
        /// <summary> 组件名称 </summary>
        public string C_ControlName { get; set; }
        /// <summary> 门店编码 </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary> 门店名称 </summary>
        public string C_DevStoreName { get; set; }
        /// <summary> 设备盒编码 </summary>
        public string C_BoxCode { get; set; }
        /// <summary> 设备盒名称 </summary>
        public string C_BoxName { get; set; }
        /// <summary> 组件方法名称 </summary>
        public string C_Name { get; set; }
        /// <summary> 组件方法类型，固定（PM2还有别的类型把这个属性一直写在枚举里面）DBQuery数据库请求,WSRequest websocket请求 </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// Display text for C_Type. It is set separately and can go stale if only C_Type changes.
        /// </summary>
        public string C_TypeName { get; set; }
        /// <summary> 创建人Code </summary>
        public string C_CreateBy { get; set; }
        /// <summary> 创建时间 </summary>
        public DateTime D_CreateOn { get; set; }
        /// <summary> 创建人 </summary>
        public string C_Creator { get; set; }
        /// <summary> 修改人Code </summary>
        public string C_LastUpdatedBy { get; set; }
        /// <summary> 修改时间 </summary>
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary> 修改人 </summary>
        public string C_Modifier { get; set; }
        /// <summary> 状态(0=启用，1=禁用，2=已删除) </summary>
        public string C_Status { get; set; }
    }
}

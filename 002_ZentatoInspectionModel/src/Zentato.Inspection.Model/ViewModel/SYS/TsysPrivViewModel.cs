using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.SYS
{
    /// <summary>
    /// Flat privilege record. C_ParentCode refers to another record's C_Code, which is how the tree
    /// is formed.
    /// </summary>
    public class TsysPrivViewModel:BaseViewModel
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        /// <summary> 模块 </summary>
        public string C_Module { get; set; }
        /// <summary>
        /// Display name of C_Module, filled separately.
        /// </summary>
        public string C_ModuleName { get; set; }
        /// <summary> 类型 </summary>
        public string C_Type { get; set; }
        /// <summary>
        /// Display name of C_Type, filled separately.
        /// </summary>
        public string C_TypeName { get; set; }
        /// <summary> 名称 </summary>
        public string C_Name { get; set; }
        /// <summary> 排序 </summary>
        public int? I_Sort { get; set; }
        /// <summary> 图片Url </summary>
        public string C_ImageUrl { get; set; }
        /// <summary> 页面 </summary>
        public string C_PageUrl { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        /// <summary>
        /// Status held as a string code.
        /// </summary>
        public string C_Status { get; set; }
    }
    /// <summary>
    /// Privilege node for tree output. Children stays null until assigned, so a leaf may carry null
    /// rather than an empty list.
    /// </summary>
    public class TsysPrivTreeModel
    {
        public string C_Code { get; set; }
        public string C_ParentCode { get; set; }
        /// <summary> 模块 </summary>
        public string C_Module { get; set; }
        public string C_ModuleName { get; set; }
        /// <summary> 类型 </summary>
        public string C_Type { get; set; }
        public string C_TypeName { get; set; }
        /// <summary> 名称 </summary>
        public string C_Name { get; set; }
        /// <summary> 排序 </summary>
        public int? I_Sort { get; set; }
        /// <summary> 图片Url </summary>
        public string C_ImageUrl { get; set; }
        /// <summary> 页面 </summary>
        public string C_PageUrl { get; set; }
        /// <summary> 备注 </summary>
        public string C_Remark { get; set; }
        public string C_Status { get; set; }
        public List<TsysPrivTreeModel> Children { get; set; }
        /// <summary>
        /// Defaults to true, so every node starts expanded unless set otherwise.
        /// </summary>
        public bool Open { get; set; } = true;
    }

    /// <summary>
    /// Privilege search filter by name, parent code and status.
    /// </summary>
    public class TsysPrivSearch : BaseSearchModel
    {
        public string C_Name { get; set; }
        public string C_ParentCode { get; set; }
        public string C_Status { get; set; }
    }
}

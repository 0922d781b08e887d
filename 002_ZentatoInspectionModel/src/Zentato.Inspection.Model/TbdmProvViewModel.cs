using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 省市区 返回结果
    /// </summary>
    public class TbdmProvViewModel : BaseViewModel
    {
        /// <summary>
        /// 省份Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

        //城市
        public List<TbdmCity> Children { get; set; }

    }

    /// <summary>
    /// Middle level of the province, city and district tree. C_ProvCode points back to the owning
    /// TbdmProvViewModel.C_Code. Children is not initialised, so it stays null until assigned.
    /// </summary>
    public class TbdmCity
    {
        /// <summary>
        /// 城市Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 省份code
        /// </summary>
        public string C_ProvCode { get; set; }

        /// <summary>
        /// 城市名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }

        //区县
        public List<TbdmArea> Children { get; set; }

    }

    /// <summary>
    /// Leaf of the tree. C_CityCode points back to the owning TbdmCity.C_Code, and there is no
    /// Children list below it.
    /// </summary>
    public class TbdmArea
    {
        /// <summary>
        /// 区县Code
        /// </summary>
        public string C_Code { get; set; }

        /// <summary>
        /// 城市code
        /// </summary>
        public string C_CityCode { get; set; }

        /// <summary>
        /// 区域名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 排序
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除
        /// </summary>
        public string C_Status { get; set; }
    }
}

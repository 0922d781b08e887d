using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Edits a SKU with the same limits as TprdProdSKUCreateModel. C_SKUCode is absent, so the
    /// printed code cannot change through this model. C_Status adds "2" for archive to the usual
    /// "1", "0" and "-1", and is capped at 50 characters. I_MinStock reads 0 when not sent.
    /// </summary>
    public class TprdProdSKUUpdateModel 
    {

        /// <summary>
        /// 'SKU分类编码'
        /// </summary>
        public Guid? C_TypeCode { get; set; }

        /// <summary>
        /// '产品名称'
        /// </summary>
        [Required(ErrorMessage = "C_Name is empty"), StringLength(50)]

        public string C_Name { get; set; }

        /// <summary>
        /// '规格'
        /// </summary>
        [StringLength(50)]
        public string C_Spec { get; set; }

        /// <summary>
        /// '品牌名称'
        /// </summary>
        [StringLength(50)]

        public string C_Brand { get; set; }

        /// <summary>
        /// '供应商'
        /// </summary>
        [StringLength(50)]

        public string C_Vender { get; set; }

        /// <summary>
        /// '产品出产地'
        /// </summary>
        [StringLength(50)]

        public string C_ProdArea { get; set; }

        /// <summary>
        /// '基本计量单位'
        /// </summary>
        [StringLength(50)]

        public string C_Unit { get; set; }

        /// <summary>
        /// '图片路径'
        /// </summary>
        [StringLength(1000)]

        public string C_ImagePath { get; set; }

        /// <summary>
        /// '缩略图路径'
        /// </summary>
        [StringLength(1000)]

        public string C_IconPath { get; set; }

        /// <summary>
        /// '安全库存SKU'
        /// </summary>
        [Required(ErrorMessage = "I_MinStock is empty")]
        public int I_MinStock { get; set; }

        /// <summary>
        /// '保质期天数'
        /// </summary>
        public int? I_ValiDays { get; set; }

        /// <summary>
        /// '预警天数'
        /// </summary>
        public int? I_AlarmDays { get; set; }

        /// <summary>
        /// '列表排序'
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        [StringLength(500)]

        public string C_Remark { get; set; }

        /// <summary>
        /// 记录状态 1-激活 0-冻结 -1-删除 2-归档'
        /// </summary>
        [StringLength(50)]

        public string C_Status { get; set; }

    }
}

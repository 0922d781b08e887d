using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Filters SKUs, and every field is optional. C_TypeCode is nullable, so it can be left out.
    /// C_SKUCode is not among the filters. String filters keep the same 50 character caps as on
    /// create.
    /// </summary>
    public class TprdProdSKUSearchModel : BaseSearchModel
    {

        /// <summary>
        /// 'SKU分类编码'
        /// </summary>
        public Guid? C_TypeCode { get; set; }

        /// <summary>
        /// '产品名称'
        /// </summary>
        [StringLength(50)]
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
        

    }
}

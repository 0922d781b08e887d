using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model
{ 
    /// <summary>
    /// CStoreCode carries [Required], so validation fails on a search sent without a store code.
    /// </summary>
    public class AiBoxSearchModel: BaseSearchModel
    {
        /// <summary>
        /// 店铺编码
        /// </summary>
        [Required]
        public string CStoreCode { get; set; }

        /// <summary>
        /// 状态
        /// </summary>
        public int? CStatus { get; set; }

        /// <summary>
        /// 名称
        /// </summary>
        public string Name { get; set; }
    }
}

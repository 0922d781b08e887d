using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 巡检盒检测项
    /// </summary>
    public class TdevBoxViewSpotModel
    {
        /// <summary>
        /// 巡检盒
        /// </summary>
        public TdevBoxViewModel entity { get; set; }
        /// <summary>
        /// 巡检盒检测项
        /// </summary>
        public List<TdevBoxDevSpotViewModel> tdevBoxes { get; set; }
    }
}

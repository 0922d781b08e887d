using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// 台账配置表头
    /// </summary>
    public class DevOpeAccountConfigTableHeadeModel
    {
        /// <summary>
        /// key
        /// </summary>
        public string prop { get; set; }
        /// <summary>
        /// 标签
        /// </summary>
        public string label { get; set; }

        /// <summary>
        /// 层级
        /// </summary>
        public int Level { get; set; }

        /// <summary>
        /// Sub-headers of this column, of the same type, so headers nest to any depth; stays null
        /// unless set.
        /// </summary>
        public List<DevOpeAccountConfigTableHeadeModel> children { get; set; }

    }
}

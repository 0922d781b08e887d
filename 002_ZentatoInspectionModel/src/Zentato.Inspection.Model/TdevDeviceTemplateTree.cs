using Zentato.Inspection.Model.Entities;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// tree型
    /// </summary>
    public class TdevDeviceTemplateTree
    {

        /// <summary>
        /// 是否默认打开
        /// </summary>
        public bool Open { get; set; } = true;

        /// <summary>
        /// 类型编码
        /// </summary>
        public string C_MainCode { get; set; }

        /// <summary>
        /// 编码
        /// </summary>
        public string C_ID { get; set; }

        /// <summary>
        /// 编码名称
        /// </summary>
        public string C_Name { get; set; }

        /// <summary>
        /// 编码值
        /// </summary>
        public string C_Value { get; set; }

        /// <summary>
        /// 排序号
        /// </summary>
        public int? I_Sort { get; set; }

        /// <summary>
        /// 是否系统
        /// </summary>
        public string C_IsSys { get; set; }

        /// <summary>
        /// 是否默认
        /// </summary>
        public string C_Default { get; set; }

        /// <summary>
        /// 备注
        /// </summary>
        public string C_Remark { get; set; }


        /// <summary>
        /// 状态
        /// </summary>
        public string C_Status { get; set; }

        /// <summary>
        /// Children holds TDEV_DeviceTemplate entity rows, not view models, so serializing the tree
        /// writes every member that entity exposes. Open starts true, so every node is expanded
        /// unless it is set otherwise.
        /// </summary>
        public List<TDEV_DeviceTemplate> Children { get; set; }
    }
}

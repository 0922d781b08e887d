/*
 * One alert reading: the device code, a config code, the value recorded and when it was created,
 * keyed by a Guid.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data.Common;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.ComponentModel.DataAnnotations.Schema;
namespace Zentato.Inspection.Model.Entities
{
    public partial class TDEV_DevAlert
    {
        public System.Guid C_ID { get; set; }
        public string C_DeviceCode { get; set; }
        public string C_ConfigCode { get; set; }
        public string C_Value { get; set; }
        public System.DateTime D_CreateOn { get; set; }
    }
}

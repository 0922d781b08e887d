/*
 * Pairs a string identifier with a nullable creation time, extending BaseViewModel.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TDEV_DevRunSpot : BaseViewModel
    {
        public string C_ID { get; set; }    /**ID**/    
        public DateTime? D_CreateOn { get; set; }    /**创建时间**/    
    }
}

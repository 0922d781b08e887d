/*
 * Links one user to one post by Guid, with its own Guid id and creator.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel
{
    public class TsysUserPostViewModel : BaseViewModel
    {
        public Guid G_ID { get; set; }
        public Guid G_UserCode { get; set; }
        public Guid G_PostCode { get; set; }
        public Guid G_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}

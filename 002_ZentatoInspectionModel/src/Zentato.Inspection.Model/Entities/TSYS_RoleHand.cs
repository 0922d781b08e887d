/*
 * Links a role Guid to a hand Guid, with creation audit and no navigations.
 */
using System;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_RoleHand
    {
        public Guid C_RoleCode { get; set; }
        public Guid C_HandCode { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
    }
}

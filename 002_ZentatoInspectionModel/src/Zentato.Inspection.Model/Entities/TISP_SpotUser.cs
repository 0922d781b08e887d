/*
 * Joins a TSYS_User to a TISP_Spot by their Guid codes, with a remark and a creation stamp, and
 * exposes the matching user, spot and creator objects through navigation properties.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public partial class TISP_SpotUser
    {
        /// <summary>
        /// Each new instance gets a fresh random Guid key, so an insert needs no caller-assigned
        /// ID; a value loaded from storage replaces it through the setter.
        /// </summary>
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        public Guid C_UserCode { get; set; }
        public Guid C_SpotCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }

        /// <summary>
        /// The navigations are virtual so that a derived proxy class can override them.
        /// </summary>
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TISP_Spot C_SpotCodeNavigation { get; set; }
        public virtual TSYS_User C_UserCodeNavigation { get; set; }
    }
}

/*
 * Links one spot to one content item by their Guid keys, and keeps a remark plus the creator and
 * time of the link; each new instance gets its own Guid id.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_SpotContent
    {
        [Key]
        public Guid C_ID { get; set; } = Guid.NewGuid();
        public Guid C_SpotCode { get; set; }
        public Guid C_ContentCode { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }

        public virtual TISP_Content C_ContentCodeNavigation { get; set; }
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TISP_Spot C_SpotCodeNavigation { get; set; }
    }
}

/*
 * A join row that links one content group to one content item by their Guid keys; each new row
 * gets its own Guid id.
 */
using System;
using System.ComponentModel.DataAnnotations;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TISP_ContentGroupItem
    {
        [Key]
        public Guid G_ID { get; set; } = Guid.NewGuid();
        public Guid G_ContentGroupCode { get; set; }
        public Guid G_ContentCode { get; set; }

        public virtual TISP_Content G_ContentCodeNavigation { get; set; }
        public virtual TISP_ContentGroup G_ContentGroupCodeNavigation { get; set; }
    }
}

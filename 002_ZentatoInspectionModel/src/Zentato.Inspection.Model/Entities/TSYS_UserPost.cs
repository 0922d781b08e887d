/*
 * Links a user Guid to a post Guid, with a creator and a creation time.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Zentato.Inspection.Model.Entities
{
    public class TSYS_UserPost
    {
        /// <summary>
        /// Each new instance gets a fresh Guid from its initializer. The annotation marks the key
        /// as generated by the store.
        /// </summary>
        [Key]
        [DatabaseGenerated(DatabaseGeneratedOption.Identity)]
        public Guid G_ID { get; set; } = Guid.NewGuid();

        /// <summary>
        /// Guid and DateTime are value types, so these required members are never null.
        /// </summary>
        [Required()]
        public Guid G_UserCode { get; set; }

        [Required()]
        public Guid G_PostCode { get; set; }

        [Required()]
        public Guid G_CreateBy { get; set; }

        [Required()]
        public DateTime D_CreateOn { get; set; }
    }
}

/*
 * Holds user filters by name, mobile, organization, user id and status.
 */
using System;
using System.ComponentModel.DataAnnotations;

namespace Zentato.Inspection.Model.SearchModel
{
   public class TsysUserSearchByNameModel : BaseSearchModel
    {
        public string C_Name { get; set; }

        public string C_Mobile { get; set; }

        /// <summary>
        /// G_OrganizeCode is a non-nullable Guid, while G_UserId may be null.
        /// </summary>
        public Guid G_OrganizeCode { get; set; }

        public Guid? G_UserId { get; set; }

        public string C_Status { get; set; }
    }
}

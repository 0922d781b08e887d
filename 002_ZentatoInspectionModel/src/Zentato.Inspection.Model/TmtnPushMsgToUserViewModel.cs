/*
 * Describes one user who can receive pushes: a Guid code, display name and role.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TmtnPushMsgToUserViewModel
    {
        public Guid PushPersonCode { get; set; }

        public string PushPersonName { get; set; }

        public string RoleName { get; set; }
    }
}

/*
 * Pairs one role key with any number of privilege codes.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    public class TsysRolePrivCreateModel : BaseViewModel
    {
        public Guid C_RoleCode { get; set; }
        public IEnumerable<string> PrivCodeList { get; set; }
    }
}

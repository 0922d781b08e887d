/*
 * Two creation inputs: one for a dev store with its codes, contract, operating period and link and
 * location strings, and one for an operation log entry tied to a store code.
 */
using System;

namespace Zentato.Inspection.Model
{
    public class TdevDevStoreCreateModel
    {
        public string C_Name { get; set; }
        public string C_DevTempCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_NumberCode { get; set; }
        public string C_Remark { get; set; }
        public string C_OpsTempCode { get; set; }
        public string C_RepairTempCode { get; set; }
        public string C_RunTempCode { get; set; }
        public string C_PlanTempCode { get; set; }
        public string C_ContractNumber { get; set; }
        /// <summary>
        /// D_DevOpsStart and D_DevOpsEnd are non-nullable here, so an unset value stays
        /// DateTime.MinValue; the update model uses nullable dates instead.
        /// </summary>
        public DateTime D_DevOpsStart { get; set; }
        public DateTime D_DevOpsEnd { get; set; }
        public string C_DevQRUrl { get; set; }
        public string C_Url { get; set; }
        public string C_StaticUrl { get; set; }
        public string C_GPS { get; set; }
    }

    public class DevOperateCreateModel
    {
        public string C_DevStoreCode { get; set; }
        public string C_LogMsg { get; set; }
        public string C_Remark { get; set; }
        public string C_Type { get; set; }
    }
}

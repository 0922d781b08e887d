/*
 * Carries one product record as plain data: its QR code, SKU, store and device links, production
 * and validity dates, alarm state, and catalogue details such as name, brand, unit and stock
 * limits. It has no logic. It holds both an int status and a string status, and the class keeps no
 * link between them, so a caller filling the model must set each one it relies on.
 */
using System;

namespace Zentato.Inspection.Model.ViewModel.PRD
{
    public class ProductModel
    {
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        public DateTime? D_ProdDate { get; set; }
        /// <summary>
        /// Stored as given; nothing in this class works it out from D_ProdDate and I_ValiDays.
        /// </summary>
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        /// <summary> 成员状态，0正常 ，1预警，2报警 </summary>
        public int? I_IsAlarm { get; set; }
        /// <summary> 预警信息 </summary>
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        /// <summary> 0启用，1禁用 </summary>
        public int I_Status { get; set; }
        /// <summary>
        /// The creator is a nullable Guid here, unlike the string creator codes used by the other
        /// view models.
        /// </summary>
        public Guid? C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        /// <summary> 供应商 </summary>
        public string C_Vender { get; set; }
        /// <summary> 产地 </summary>
        public string C_ProdArea { get; set; }
        /// <summary> 单位 </summary>
        public string C_Unit { get; set; }
        public string C_ImagePath { get; set; }
        public string C_IconPath { get; set; }
        public int? I_MinStock { get; set; }
        /// <summary> 有效天数 </summary>
        public int? I_ValiDays { get; set; }
        /// <summary> 临期报警天数 </summary>
        public int? I_AlarmDays { get; set; }
        /// <summary> 0启用，1禁用 </summary>
        public string C_Status { get; set; }
        //所属类别
        public Guid? TypeCode { get; set; }
        //所在门店
        public string C_StoreName { get; set; }
    }

}

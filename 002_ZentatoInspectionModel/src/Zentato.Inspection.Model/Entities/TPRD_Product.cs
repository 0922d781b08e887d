/*
 * Describes one physical product unit: its QR code, its SKU, where it sits (store, device, spot,
 * area), large-screen map coordinates, production and validity dates, last inspection time and
 * alarm state. It links to the SKU, spot, area, store and audit users, and holds its devices and
 * logs.
 */
using System;
using System.Collections.Generic;

#nullable disable

namespace Zentato.Inspection.Model.Entities
{
    public class TPRD_Product
    {
        /// <summary>
        /// Both collections start empty so they are never null on a new instance.
        /// </summary>
        public TPRD_Product()
        {
            TDEV_Devices = new HashSet<TDEV_Device>();
            TPRD_Logs = new HashSet<TPRD_Log>();
        }

        public Guid C_Code { get; set; }
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        /// <summary>
        /// The only nullable Guid among the location codes, because it matches a Guid-keyed spot;
        /// the store and area codes are strings.
        /// </summary>
        public Guid? C_SpotCode { get; set; }
        /// <summary>
        /// A string code matching TPNT_Area's string C_Code through C_AreaCodeNavigation.
        /// </summary>
        public string C_AreaCode { get; set; }

        /// <summary>
        /// 大屏地图x坐标
        /// </summary>
        public decimal? F_Map_X { get; set; }

        /// <summary>
        /// 大屏地图Y坐标
        /// </summary>
        public decimal? F_Map_Y { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        /// <summary>
        /// Nullable int, so null, 0 and other values are all possible.
        /// </summary>
        public int? I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        /// <summary>
        /// Status here is a non-nullable int that defaults to 0, unlike the string C_Status used by
        /// the other entities.
        /// </summary>
        public int I_Status { get; set; }

        public virtual TPNT_Area C_AreaCodeNavigation { get; set; }
        public virtual TSYS_User C_CreateByNavigation { get; set; }
        public virtual TSYS_User C_LastUpdatedByNavigation { get; set; }
        public virtual TPRD_ProdSKU C_SKUCodeNavigation { get; set; }
        public virtual TISP_Spot C_SpotCodeNavigation { get; set; }
        public virtual TPNT_Store C_StoreCodeNavigation { get; set; }
        public virtual ICollection<TDEV_Device> TDEV_Devices { get; set; }
        public virtual ICollection<TPRD_Log> TPRD_Logs { get; set; }
    }
}

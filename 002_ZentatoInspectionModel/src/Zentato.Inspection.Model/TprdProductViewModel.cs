/*
 * Read models for products in three shapes: a flat product row with the names of its spot, area,
 * store, device and SKU, a variant that adds one set of device data and alert values, and a
 * product whose device readings are nested in a collection. TprdProductWithDataViewModel inherits
 * the product row. AllProductWithDevViewModel repeats the product fields itself instead of
 * inheriting them, so a field added to one class does not appear in the other. DevData holds the
 * same device fields as the flat variant.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model
{
    /// <summary>
    /// Product columns plus display names for the related spot, area, store, device and SKU
    /// records.
    /// </summary>
    public class TprdProductViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        public Guid? C_SpotCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        public int? I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public int I_Status { get; set; }
        public string SpotName { get; set; }
        public string AreaName { get; set; }
        public string StoreName { get; set; }
        public string DeviceName { get; set; }
        public string SKUName { get; set; }
        public string DeviceMachineCode { get; set; }
        public string DeviceRemark { get; set; }
        public string DeviceStatus { get; set; }
        /// <summary>
        /// Starts false on every new instance and stays false unless code sets it.
        /// </summary>
        public Boolean IsDevice { get; set; } = false;
    }
    /// <summary>
    /// Flat shape: on top of every product column, one object can carry only a single data reading,
    /// a single alert and the SKU descriptive fields.
    /// </summary>
    public class TprdProductWithDataViewModel : TprdProductViewModel
    {
        //设备数据
        public string DevDataConfigName { get; set; }
        public string DevDataValue { get; set; }
        /// <summary>
        /// A plain DateTime, so when it is never set it holds DateTime.MinValue rather than null;
        /// the same applies to DevAlertTime.
        /// </summary>
        public DateTime DevDataTime { get; set; }
        public string DevName { get; set; }
        public string DevMachineCode { get; set; }
        //设备报警
        public string DevAlertConfigName { get; set; }
        public string DevAlertValue { get; set; }
        public DateTime DevAlertTime { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }
    }


    /// <summary>
    /// Grouped shape that repeats the product columns rather than inheriting them, and nests any
    /// number of device readings in DevDatas.
    /// </summary>
    public class AllProductWithDevViewModel : BaseViewModel
    {
        public Guid C_Code { get; set; }
        public string C_QRCode { get; set; }
        public string C_SKUCode { get; set; }
        public string C_StoreCode { get; set; }
        public string C_DeviceCode { get; set; }
        public Guid? C_SpotCode { get; set; }
        public string C_AreaCode { get; set; }
        public decimal? F_Map_X { get; set; }
        public decimal? F_Map_Y { get; set; }
        public DateTime? D_ProdDate { get; set; }
        public DateTime? D_ValiDate { get; set; }
        public string C_ImageUrl { get; set; }
        public DateTime? D_LastISP { get; set; }
        public int? I_IsAlarm { get; set; }
        public string C_AlarmMsg { get; set; }
        public int? I_Sort { get; set; }
        public string C_Remark { get; set; }
        public Guid C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public Guid? C_LastUpdatedBy { get; set; }
        public DateTime? D_LastUpdatedOn { get; set; }
        public int I_Status { get; set; }
        /// <summary>
        /// Has no initializer, so it is null until assigned, and callers that enumerate it need a
        /// null check.
        /// </summary>
        public IEnumerable<DevData> DevDatas { get; set; }
        public string C_Name { get; set; }
        public string C_Spec { get; set; }
        public string C_Brand { get; set; }
        public string C_Vender { get; set; }
        public string C_ProdArea { get; set; }

    }
    /// <summary>
    /// One device reading and alert, with the same fields as TprdProductWithDataViewModel but as a
    /// separate type.
    /// </summary>
    public class DevData
    {    //设备数据
        public string DevDataConfigName { get; set; }
        public string DevDataValue { get; set; }
        public DateTime DevDataTime { get; set; }
        public string DevName { get; set; }
        public string DevMachineCode { get; set; }
        //设备报警
        public string DevAlertConfigName { get; set; }
        public string DevAlertValue { get; set; }
        public DateTime DevAlertTime { get; set; }
    }
}

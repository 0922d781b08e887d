/*
 * Links cameras to stores. VmcDevCameraViewModel is one read row per store-camera link, with
 * camera details, store names, shooting time and status. VmcDevCamera is a request for one store
 * that carries a list of VmcCameraList entries, each a camera id with its own shooting time and
 * status.
 */
using System;
using System.Collections.Generic;

namespace Zentato.Inspection.Model.ViewModel.VMC
{
    public class VmcDevCameraViewModel : BaseViewModel
    {
        public string C_ID { get; set; }
        public string C_CameraCode { get; set; }
        public string C_CameraName { get; set; }
        public string C_CameraNo { get; set; }
        public string C_Serial { get; set; }
        public string Codes { get; set; }
        public string C_CameraType { get; set; }
        public string C_CameraTypeValue { get; set; }
        public string C_RunStatus { get; set; }
        public string C_CameraStatus { get; set; }
        public string C_VideoURL { get; set; }
        public string C_DevStoreCode { get; set; }
        public string C_DevStoreName { get; set; }
        public string C_NumberCode { get; set; }
        /// <summary>
        /// Shooting time is an int, so it reads 0 when it is not set.
        /// </summary>
        public int F_ShootingTime { get; set; }
        /// <summary> 设备状态，0启用，1待启用，2禁用，3锁定，4异常 </summary>
        public string C_Status { get; set; }
        public string C_CreateBy { get; set; }
        public DateTime D_CreateOn { get; set; }
        public string C_Creator { get; set; }
    }

    public class VmcDevCamera
    {
        /// <summary> 门店编码 </summary>
        public string C_DevStoreCode { get; set; }
        /// <summary>
        /// May be null or empty; the class does not check it.
        /// </summary>
        public List<VmcCameraList> CameraList { get; set; }
    }

    public class VmcCameraList
    {
        /// <summary> 摄像头编码 </summary>
        public string C_CameraId { get; set; }
        /// <summary> 巡检时长(秒) </summary>
        public int F_ShootingTime { get; set; }
        /// <summary> 设备状态，0启用，1待启用，2禁用，3锁定，4异常 </summary>
        public string C_Status { get; set; }
    }
}

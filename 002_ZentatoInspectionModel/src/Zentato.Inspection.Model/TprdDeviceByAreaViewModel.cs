/*
 * One device row with its code, name and machine code, and both an integer and a string status.
 */
namespace Zentato.Inspection.Model
{
    public class TprdDeviceByAreaViewModel : BaseViewModel
    {
        public int I_Status { get; set; }
        public string DeviceCode { get; set; }
        public string DeviceName { get; set; }
        public string DeviceMachineCode { get; set; }
        public string DeviceStatus { get; set; }
    }
}

namespace Zentato.Inspection.Common
{
    /// <summary>
    /// 巡检检查项状态（TISP_RecordItem.C_Status）："0" 异常，"1" 正常，"2" 恢复，"3" 确认异常，"4" 取消异常
    /// </summary>
    public enum TispRecordPatrolStatus
    {
        BeReported = 0,
        UnConfirm = 3,
        Cancel = 4
    }
}

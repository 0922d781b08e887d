namespace Zentato.Inspection.Common.Helper
{
    /// <summary>
    /// 设施操作状态（扫码操作写入 TDEV_DevStore.C_Status 与 TDEV_DevStoreLog.C_Type，"0" 为已删除）
    /// </summary>
    public enum DevStoreStatusType
    {
        /// <summary>
        /// 运行中
        /// </summary>
        Running = 1,

        /// <summary>
        /// 启动
        /// </summary>
        Accept = 2,

        /// <summary>
        /// 停止
        /// </summary>
        Quit = 3
    }
}

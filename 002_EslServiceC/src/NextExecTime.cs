using System;

namespace EslServiceC
{
    /// <summary>
    /// 下次执行时间分配
    /// </summary>
    public class NextExecTime
    {
        /// <summary>
        /// 获取指定的编号执行
        /// </summary>
        public static DateTime GetLabelTime;
        /// <summary>
        /// Written by GetLabel on every call, even when the throttle skips the controller call.
        /// </summary>
        public static string LastGetLabelNo;


        /// <summary>
        /// 获取自动出号执行
        /// </summary>
        public static DateTime GetNewLabelTime;

    }
}

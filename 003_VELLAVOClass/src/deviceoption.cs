namespace VELLAVO.Class
{
    /// <summary>
    /// 秤的连接方式，其数值即传给 _Config 的 mode
    /// </summary>
    public enum deviceoption
    {
        /// <summary>串口</summary>
        doCOM = 0,
        /// <summary>网络</summary>
        doUDP = 1
    }

    /// <summary>
    /// 传送状态：空闲 → 使用中 → 成功 / 失败
    /// </summary>
    public enum devicestatusoption
    {
        dtoNULL,
        dtoUseing,
        dtoOK,
        dtoFail
    }
}

namespace VELLAVO.Class
{
    /// <summary>
    /// Mac.SCR 进度监听信号：一次多文件标签传送的各个文件。
    /// Message 为第一个文件，Message01…Message32 为其后各文件；null 表示该位置不在本次传送中。
    /// </summary>
    public class ProcessStatusListener
    {
        /// <summary>33 个文件位置</summary>
        private string[] messages = new string[33];

        public string Message { get { return messages[0]; } set { messages[0] = value; } }
        public string Message01 { get { return messages[1]; } set { messages[1] = value; } }
        public string Message02 { get { return messages[2]; } set { messages[2] = value; } }
        public string Message03 { get { return messages[3]; } set { messages[3] = value; } }
        public string Message04 { get { return messages[4]; } set { messages[4] = value; } }
        public string Message05 { get { return messages[5]; } set { messages[5] = value; } }
        public string Message06 { get { return messages[6]; } set { messages[6] = value; } }
        public string Message07 { get { return messages[7]; } set { messages[7] = value; } }
        public string Message08 { get { return messages[8]; } set { messages[8] = value; } }
        public string Message09 { get { return messages[9]; } set { messages[9] = value; } }
        public string Message10 { get { return messages[10]; } set { messages[10] = value; } }
        public string Message11 { get { return messages[11]; } set { messages[11] = value; } }
        public string Message12 { get { return messages[12]; } set { messages[12] = value; } }
        public string Message13 { get { return messages[13]; } set { messages[13] = value; } }
        public string Message14 { get { return messages[14]; } set { messages[14] = value; } }
        public string Message15 { get { return messages[15]; } set { messages[15] = value; } }
        public string Message16 { get { return messages[16]; } set { messages[16] = value; } }
        public string Message17 { get { return messages[17]; } set { messages[17] = value; } }
        public string Message18 { get { return messages[18]; } set { messages[18] = value; } }
        public string Message19 { get { return messages[19]; } set { messages[19] = value; } }
        public string Message20 { get { return messages[20]; } set { messages[20] = value; } }
        public string Message21 { get { return messages[21]; } set { messages[21] = value; } }
        public string Message22 { get { return messages[22]; } set { messages[22] = value; } }
        public string Message23 { get { return messages[23]; } set { messages[23] = value; } }
        public string Message24 { get { return messages[24]; } set { messages[24] = value; } }
        public string Message25 { get { return messages[25]; } set { messages[25] = value; } }
        public string Message26 { get { return messages[26]; } set { messages[26] = value; } }
        public string Message27 { get { return messages[27]; } set { messages[27] = value; } }
        public string Message28 { get { return messages[28]; } set { messages[28] = value; } }
        public string Message29 { get { return messages[29]; } set { messages[29] = value; } }
        public string Message30 { get { return messages[30]; } set { messages[30] = value; } }
        public string Message31 { get { return messages[31]; } set { messages[31] = value; } }
        public string Message32 { get { return messages[32]; } set { messages[32] = value; } }

        /// <summary>
        /// 前进一步：给定的文件已传送完毕，清除存放它的位置；剩下不为 null 的位置即尚待传送的文件。
        /// </summary>
        /// <param name="message">已完成的文件</param>
        public void PerformStep(string message)
        {
            if (message == null) return;
            for (int i = 0; i < messages.Length; i++)
            {
                if (messages[i] == message)
                {
                    messages[i] = null;
                }
            }
        }
    }
}

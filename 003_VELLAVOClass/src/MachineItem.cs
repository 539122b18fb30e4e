namespace VELLAVO.Class
{
    /// <summary>
    /// 秤的状态信息：连接后由 _GetStatusInfo 的回答逐项填入
    /// </summary>
    public class MachineItem
    {
        private string machineid = "";
        private string host = "";
        private string comname = "";
        private int baudrate = 0;
        private string name = "";
        private int status = 0;
        private int statusvalue = 0;
        private deviceoption mode = deviceoption.doUDP;
        private string memo = "";

        public string MachineId { get { return machineid; } }
        public string Host { get { return host; } }
        public string CommName { get { return comname; } }
        public int BaudRate { get { return baudrate; } }
        /// <summary>秤回答所用的名称</summary>
        public string Name { get { return name; } }
        public int Status { get { return status; } }
        /// <summary>状态字段的数值，不是数字时为 0</summary>
        public int StatusValue { get { return statusvalue; } }
        public deviceoption Mode { get { return mode; } }
        public string Memo { get { return memo; } }

        /// <summary>
        /// 保存状态行的各个字段
        /// </summary>
        public void Machineexecute(string machineid, string host, string comname, int baudrate, string name, int status, int statusvalue, deviceoption mode, string memo)
        {
            this.machineid = machineid;
            this.host = host;
            this.comname = comname;
            this.baudrate = baudrate;
            this.name = name;
            this.status = status;
            this.statusvalue = statusvalue;
            this.mode = mode;
            this.memo = memo;
        }
    }
}

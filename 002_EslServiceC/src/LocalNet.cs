using System.Net.NetworkInformation;

namespace EslServiceC
{
    /// <summary>
    /// 局域网的连接设备
    /// 
    /// </summary>
    public class LocalNet
    {
        /// <summary>
        /// 你的IP
        /// </summary>
        public static string Link69IP
        {
            // Address of the central controller; also used as the fallback host in GetUrlHost.
            get;
            set;
        }

        /// <summary>
        /// 集控端口
        /// </summary>
        public static string Link69Port
        {
            // Kept as a string because it is only placed into URLs.
            get;
            set;
        }


        /// <summary>
        /// 本服务端口
        /// </summary>
        public static string EslServicePort
        {
            get;
            set;
        }

  }
}

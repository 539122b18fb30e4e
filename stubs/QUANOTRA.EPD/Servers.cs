// Stand-in for the EPD server library's network side (EPD_SERVER, TcpServer, UPD_Server,
// GatewayImage): they only log that they start and stop; no socket is opened.
namespace QUANOTRA.EPD
{
    public class EPD_SERVER
    {
        public EPD_SERVER()
        {
            Debug.ShowLog("EPD server start");
        }

        public void Close()
        {
            Debug.ShowLog("EPD server stop");
        }
    }

    public static class TcpServer
    {
        public static void Init()
        {
            Debug.ShowLog("TCP server start (" + EPD_SYSTEM.HostIP + ")");
        }
    }

    public static class UPD_Server
    {
        public static void Init(string name, int port)
        {
            Debug.ShowLog("UDP host " + name + " port " + port);
        }
    }

    public static class GatewayImage
    {
        public static void Init()
        {
            Debug.ShowLog("Gateway image ready");
        }
    }
}

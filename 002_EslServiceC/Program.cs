using System;
using System.Configuration;
using System.Threading.Tasks;
using EmbedIO;
using EmbedIO.WebApi;

namespace EslServiceC
{
    /// <summary>
    /// 服务入口：读取配置，启动价签Web API
    /// </summary>
    public class Program
    {
        public static void Main(string[] args)
        {
            LocalNet.Link69IP = ConfigurationManager.AppSettings["Link69IP"];
            LocalNet.Link69Port = ConfigurationManager.AppSettings["Link69Port"];
            LocalNet.EslServicePort = ConfigurationManager.AppSettings["EslServicePort"];
            Start().Wait();
        }

        /// <summary>
        /// 在EslServicePort上启动服务，返回的任务在服务停止前不会结束
        /// </summary>
        public static Task Start()
        {
            var url = $"http://*:{LocalNet.EslServicePort}/";
            var server = new WebServer(url)
                .WithWebApi("/", m => m.WithController<ESLControllers>());
            var task = server.RunAsync();
            Console.WriteLine($"EslServiceC listening on {url}, controller at {LocalNet.Link69IP}:{LocalNet.Link69Port}");
            return task;
        }
    }
}

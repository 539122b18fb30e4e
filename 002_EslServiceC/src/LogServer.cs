using System;
using System.IO;

namespace EslServiceC
{
    /// <summary>
    /// 日志：追加写入程序目录下的log.txt，不抛异常
    /// </summary>
    public class LogServer
    {
        private static readonly object locker = new object();

        public static void WriteLog(string message)
        {
            try
            {
                lock (locker)
                {
                    File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "log.txt"),
                        DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss.fff") + " " + message + Environment.NewLine);
                }
            }
            catch (Exception)
            {
            }
        }
    }
}

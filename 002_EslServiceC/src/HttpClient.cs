/*
 * Sends a synchronous JSON POST with WebRequest and returns the whole response body as text. On
 * any failure it returns an empty string, which the controllers treat as no reply.
 */
using System;
using System.IO;
using System.Net;
using System.Text;

namespace EslServiceC
{
    public class HttpClient
    {
        /// <summary>
        /// HTTP请求
        /// </summary>
        /// <param name="Url">请求地址</param>
        /// <param name="postDataStr">请求参数</param>
        /// <returns></returns>
        public string HttpPost(string Url, string postDataStr)
        {
            string retString = string.Empty;
            try
            {
                WebRequest request = WebRequest.Create(Url);
                request.Method = "POST";
                request.ContentType = "application/json";
                byte[] bytes = Encoding.UTF8.GetBytes(postDataStr);
                // The length is counted in UTF-8 bytes, not characters: "价" is one character but
                // three bytes.
                request.ContentLength = Encoding.UTF8.GetByteCount(postDataStr);
                using (Stream requestStream = request.GetRequestStream())
                    requestStream.Write(bytes, 0, bytes.Length);
                using (WebResponse response = request.GetResponse())
                using (Stream responseStream = response.GetResponseStream())
                using (var sr = new StreamReader(responseStream, Encoding.GetEncoding("utf-8")))
                {
                    retString = sr.ReadToEnd();
                }
            }
            catch (Exception ex)
            {
                // GetResponse throws WebException for error statuses such as 404 or 500, so those
                // also end here and return an empty string.
                LogServer.WriteLog(ex.Message);
            }
            return retString;
        }

    }
}

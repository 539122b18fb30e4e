/*
 * Exposes an EmbedIO Web API that relays price-label and PLU requests to a backend at the same
 * path on port LocalNet.Link69Port, and returns the backend's answers to the caller. Each relaying
 * route builds its URL with GetUrlHost, posts a JSON, plain or empty body through
 * HttpClient.HttpPost, and deserializes the reply. Most routes treat an empty reply or "-1" as no
 * data, so callers get a default or empty object instead of an error. Exceptions are logged
 * through LogServer and swallowed, except when QueryPluByTake reads its body. GetLabel and
 * GetNewLabel share throttle timestamps in NextExecTime across all requests, and GetLanguage sets
 * the static Language that PriceLabelSubmit uses for its connection-failure message.
 */
using Newtonsoft.Json;
using EmbedIO;
using EmbedIO.Routing;
using EmbedIO.WebApi;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.NetworkInformation;

namespace EslServiceC
{
    /// <summary>
    /// 价签控制器包括查询PLU信息，查询价签列表及推送价签到基站指令
    /// 
    /// </summary>
    public class ESLControllers: WebApiController
    {
        /// <summary>
        /// Shared by every request because it is static. It stays empty until GetLanguage runs, so
        /// PriceLabelSubmit uses its English message until then.
        /// </summary>
        public static string Language = string.Empty;

        public string GetUrlHost(string requestHost)
        {

            var urlHost = requestHost;
            if(string.IsNullOrEmpty(urlHost) || !IsLocalHost(urlHost))
            {
                urlHost = LocalNet.Link69IP;
            }

            return urlHost;
        }

        /// <summary>
        /// Treats a host as this machine when it equals "localhost", the DNS host name or Link69IP
        /// (ignoring case), is a loopback address, or equals a unicast address on a network
        /// interface. A non-IP name that matches none of the three strings is not local.
        /// </summary>
        private static bool IsLocalHost(string host)
        {
            if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, Dns.GetHostName(), StringComparison.OrdinalIgnoreCase)
                || string.Equals(host, LocalNet.Link69IP, StringComparison.OrdinalIgnoreCase))
            {
                return true;
            }

            IPAddress address;
            if (!IPAddress.TryParse(host, out address))
            {
                return false;
            }

            if (IPAddress.IsLoopback(address))
            {
                return true;
            }

            // Scans every interface on each call, with no filter on interface status, so an
            // address assigned to any adapter counts.
            return NetworkInterface.GetAllNetworkInterfaces()
                .SelectMany(n => n.GetIPProperties().UnicastAddresses)
                .Any(u => u.Address.Equals(address));
        }


        /// <summary>
        /// 获取价签列表
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Get, "/esl/pricelabel/getall")]
        public async Task<List<ESLPriceLabelModel>> GetAllLabels()
        {
            // Starts empty so that a failed or "-1" reply yields an empty JSON list rather than
            // null.
            List<ESLPriceLabelModel> retList = new List<ESLPriceLabelModel>();
            try
            {
                var type = string.Empty;
                
                // Reads "type" only when the first query key is non-empty. If "type" is absent,
                // the indexer returns null and type stays empty, as with no query at all.
                if(HttpContext.Request.QueryString.AllKeys.Length>0 && !string.IsNullOrEmpty(HttpContext.Request.QueryString.AllKeys[0]))
                {
                    type = HttpContext.Request.QueryString["type"] ?? string.Empty;
                }

                var http = new HttpClient();
                // The type value, possibly empty, is sent as the raw POST body rather than as
                // JSON. HttpPost returns an empty string on any failure, and the check below
                // treats that like "-1".
                var repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/getall", type);
                if (!string.IsNullOrEmpty(repString) && repString != "-1")
                {
                    retList = JsonService.DeserializeObject<List<ESLPriceLabelModel>>(repString);
                }
            }
            catch(Exception ex)
            {
                LogServer.WriteLog("GetAllLabels:" + ex.Message);
            }
            return retList;
        }

        /// <summary>
        /// 获取指定编号价签
        /// </summary>
        /// <param name="labelnumber"></param>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Get, "/esl/pricelabel/labelnumber={labelnumber}")]
        public async Task<ESLPriceLabelModel> GetLabel(string labelnumber)
        {
            ESLPriceLabelModel information = new ESLPriceLabelModel();

            // Recorded before the throttle check, so it holds the last requested number even for
            // calls that are skipped.
            NextExecTime.LastGetLabelNo = labelnumber;

            var repString = string.Empty;
            try
            {
                // Allows at most one forwarded lookup per 5 seconds across all callers, and a call
                // inside the window returns a new, empty ESLPriceLabelModel. For example, with
                // calls at 0 s and 3 s the second gets the empty model, and a call at 5 s is
                // forwarded. The timestamp moves before the request is made, so a failed request
                // still uses up the window.
                if (DateTime.Now >= NextExecTime.GetLabelTime)
                {
                    NextExecTime.GetLabelTime = DateTime.Now.AddSeconds(5);

                    var http = new HttpClient();
                    repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/labelnumber={labelnumber}", string.Empty);
                    if (!string.IsNullOrEmpty(repString) && repString != "-1")
                    {
                        information = JsonService.DeserializeObject<ESLPriceLabelModel>(repString);
                     }
                }

                
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("GetLabel:" + ex.Message);
            }

            return information;
        }

        /// <summary>
        /// 获取最新集中码的价签信息
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Get, "/esl/pricelabel/newlabel")]
        public async Task<ESLPriceLabelModel> GetNewLabel()
        {
            ESLPriceLabelModel information = new ESLPriceLabelModel();
            try
            {
                // Same 5-second throttle as GetLabel, on its own time.
                if (DateTime.Now >= NextExecTime.GetNewLabelTime)
                {
                    NextExecTime.GetNewLabelTime = DateTime.Now.AddSeconds(5);

                    var http = new HttpClient();
                    var repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/newlabel", string.Empty);
                    if (!string.IsNullOrEmpty(repString) && repString != "-1")
                    {
                        information = JsonService.DeserializeObject<ESLPriceLabelModel>(repString);
                    }
                }
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("GetNewLabel:" + ex.Message);
            }
            return information;
        }

        /// <summary>
        /// 获取食谱编辑部署的信息
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Post, "/esl/pricelabel/getplus")]
        public async Task<List<AIQueryPluInfo>> GetPlus()
        {
            var retList = new List<AIQueryPluInfo>();
            try
            {
                // If the body deserializes to null, the foreach below throws, which ends in the
                // catch and returns an empty list.
                var bcodes = await HttpContext.GetRequestDataAsync<List<string>>();
                var bcodeList = new List<AIQueryPluInfo>();
                // Each barcode becomes an AIQueryPluInfo with only Bcode set, so the backend
                // receives objects rather than bare strings. For example, ["123"] is sent as a
                // list holding one object whose Bcode is "123" and whose other fields keep their
                // defaults.
                foreach (var item in bcodes)
                {
                    var info = new AIQueryPluInfo();
                    info.Bcode = item;
                    bcodeList.Add(info);
                }
                var json = JsonService.SerializeObject(bcodeList);

                var repString = string.Empty;
                var http = new HttpClient();
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/getplus", json);
                if (!string.IsNullOrEmpty(repString) && repString != "-1")
                {
                    retList = JsonService.DeserializeObject<List<AIQueryPluInfo>>(repString);
                }
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("GetPlus:" + ex.Message);
            }
            return retList;
        }

        /// <summary>
        /// Forwards a label model to the backend's drawimage route and returns the reply text
        /// unchanged. No "-1" check is made here, and an empty string means the request failed.
        /// </summary>
        [Route(EmbedIO.HttpVerbs.Post, "/esl/pricelabel/drawimage")]
        public async Task<string> DrawImage()
        {
            var repString = string.Empty;
            try
            {
                var information = await HttpContext.GetRequestDataAsync<ESLPriceLabelModel>();
                var http = new HttpClient();
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/drawimage", JsonService.SerializeObject(information));
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("DrawImage:" + ex.Message);
            }

            return repString;
        }

        /// <summary>
        /// 上传价签图片
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Post, "/esl/pricelabel/submit")]
        public async Task<ESLResult> PriceLabelSubmit()
        {
            var result = new ESLResult();
            try
            {
                LogServer.WriteLog("PriceLabelSubmit.begin");
                
                
                var information = await HttpContext.GetRequestDataAsync<ESLPriceLabelModel>();
                var json = JsonService.SerializeObject(information);


                var repString = string.Empty;

                var http = new HttpClient();
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/submit", json);

                LogServer.WriteLog("PriceLabelSubmit.End.repString:" + repString);

                // HttpPost gives an empty reply on a connection or HTTP error, so this case is
                // reported as code -1. Only a Language of exactly "zh" gets the Chinese text.
                if (string.IsNullOrEmpty(repString))
                {
                    result.code = -1;
                    if (Language == "zh")
                    {
                        result.message = "无法连接远端服务器";
                    }
                    else
                    {
                        result.message = "Unable to connect to remote service";
                    }
                    
                    return result;
                }

                var rtnInfo = JsonService.DeserializeObject<RtnInfo>(repString);
                // The controller's RtnCode is passed on, so a rejection does not reach the client as
                // 0 (success).
                result.code = rtnInfo.RtnCode;
                result.message = rtnInfo.RtnMsg;
                return result;
            }
            catch(Exception ex)
            {
                LogServer.WriteLog("PriceLabelSubmit:" + ex.Message);
            }
            // Reached only after an exception was caught, for example when the body or the reply
            // cannot be deserialized, because both other paths return inside the try.
            result.code = -1;
            result.message = "Error";
            return result;

        }
            


        /// <summary>
        /// 查询PLU
        /// </summary>
        /// <param name="speedcode"></param>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Get, "/ai/model/queryplu/{speedcode?}")]
        public async Task<List<AIQueryPluInfo>> QueryPlu(string speedcode)
        {
            var retList = new List<AIQueryPluInfo>();
            try
            {
                var repString = string.Empty;
                var http = new HttpClient();
                // When the optional speedcode is absent, the null interpolates as empty and the
                // backend receives a path ending in "/queryplu/".
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/ai/model/queryplu/{speedcode}", string.Empty);
                if (!string.IsNullOrEmpty(repString) && repString != "-1")
                {
                    retList = JsonService.DeserializeObject<List<AIQueryPluInfo>>(repString);
                }

            }
            catch (Exception ex)
            {
                LogServer.WriteLog("QueryPlu:" + ex.Message);
            }
            return retList;
        }

        /// <summary>
        /// 分页查询PLU
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Post, "/ai/model/queryplubytake")]
        public async Task<QueryPluTake> QueryPluByTake()
        {
            var retInfo = new QueryPluTake();
            // TakePlus is set so that a failed call returns an empty list with HasNextPage false,
            // instead of a null list.
            retInfo.TakePlus = new List<AIQueryPluInfo>();

            var repString = string.Empty;
            var requestString = string.Empty;

            // The body is read outside the try, so an exception while reading or parsing it is not
            // logged here and passes up to EmbedIO.
            var request = await HttpContext.GetRequestDataAsync<QueryPluTakeRequest>();
            try
            {

              
                requestString = JsonService.SerializeObject(request);
                var http = new HttpClient();
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/ai/model/queryplubytake", requestString);
                if (!string.IsNullOrEmpty(repString) && repString != "-1")
                {
                    retInfo = JsonService.DeserializeObject<QueryPluTake>(repString);
                }
            }
            catch(Exception ex)
            {
                LogServer.WriteLog("QueryPlu:" + ex.Message);
            }

            return retInfo;
        }

        /// <summary>
        /// 获取当前语言
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Get, "/esl/getlanguage")]
        public async Task<string> GetLanguage()
        {

            // Reset on every call, so deleting language.txt takes effect at the next call.
            Language = "zh";
            try
            {
                var fileName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "language.txt");
                if (File.Exists(fileName))
                {
                    // CRLF pairs and lone LFs are removed; spaces stay in the value, and "zh" then
                    // no longer matches.
                    Language = File.ReadAllText(fileName).Replace("\r\n", String.Empty).Replace("\n", String.Empty);
                    // An empty file, or one holding only line breaks, falls back to "zh".
                    if(string.IsNullOrEmpty(Language))
                    {
                        Language = "zh";
                    }

                }

                return Language;
            }
            catch (Exception ex)
            {
                LogServer.WriteLog("GetLanguage:" + ex.Message);
                return "zh";
            }
        }



        /// <summary>
        /// 价签图片保存
        /// </summary>
        /// <returns></returns>
        [Route(EmbedIO.HttpVerbs.Post, "/esl/pricelabel/savepluimage")]
        public async Task<ActionResult> SubmitImage() 
        {
            var repString = string.Empty;
            var requestString = string.Empty;

            var result = new ActionResult();
            try
            {
                var request = await HttpContext.GetRequestDataAsync<ImageRequest>();

                // Strips a data-URL prefix by keeping the text after the first comma:
                // "data:image/png;base64,iVBO..." becomes "iVBO...", and a string with no comma is
                // sent as it is. A null base64string throws here, and the method then returns an
                // ActionResult with code 0.
                var arr = request.base64string.Split(',');
                if (arr.Length > 1)
                {
                   request.base64string =  arr[1];
                }
                requestString = JsonService.SerializeObject(request);
                var http = new HttpClient();
                repString = http.HttpPost($"http://{GetUrlHost(Request.Url.Host)}:{LocalNet.Link69Port}/esl/pricelabel/savepluimage", requestString);
                if (!string.IsNullOrEmpty(repString) && repString != "-1")
                {
                    // Without a usable reply, the default ActionResult goes back with code 0 and a
                    // null url.
                    result = JsonService.DeserializeObject<ActionResult>(repString);
                }

            }
            catch (Exception ex)
            {
                LogServer.WriteLog("SubmitImage:" + ex.Message);
            }
            return result;
        }



    }
}

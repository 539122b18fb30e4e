// Stands in for the EmbedIO web server (not served by the NuGet registry): a small working
// replacement on System.Net.HttpListener with only what 002_EslServiceC calls.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using EmbedIO.WebApi;
using Newtonsoft.Json;

namespace EmbedIO
{
    public enum HttpVerbs { Any, Delete, Get, Head, Options, Patch, Post, Put }

    /// <summary>
    /// This interface exposes only the HttpListener request and response, whereas EmbedIO's
    /// IHttpContext offers IHttpRequest, IHttpResponse and many more members.
    /// </summary>
    public interface IHttpContext
    {
        HttpListenerRequest Request { get; }
        HttpListenerResponse Response { get; }
    }

    public static class HttpContextExtensions
    {
        /// <summary>Reads the request body as UTF-8 JSON; an empty body gives null.</summary>
        public static async Task<T> GetRequestDataAsync<T>(this IHttpContext context)
        {
            using (var reader = new StreamReader(context.Request.InputStream, Encoding.UTF8))
            {
                // The body is parsed with Newtonsoft.Json, whereas EmbedIO's default request
                // deserializer uses Swan's JSON.
                return JsonConvert.DeserializeObject<T>(await reader.ReadToEndAsync());
            }
        }
    }

    public static class WebModuleContainerExtensions
    {
        public static WebServer WithWebApi(this WebServer server, string baseRoute, Action<WebApiModule> configure)
        {
            var module = new WebApiModule(baseRoute);
            configure(module);
            server.Modules.Add(module);
            return server;
        }
    }

    public class WebServer
    {
        private readonly HttpListener listener = new HttpListener();
        internal readonly List<WebApiModule> Modules = new List<WebApiModule>();

        public WebServer(string urlPrefix)
        {
            listener.Prefixes.Add(urlPrefix.EndsWith("/") ? urlPrefix : urlPrefix + "/");
        }

        /// <summary>Starts listening at once, then serves each request on its own task until the token is cancelled.</summary>
        public Task RunAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            listener.Start();
            cancellationToken.Register(listener.Stop);
            return Task.Run(async () =>
            {
                while (listener.IsListening)
                {
                    HttpListenerContext context;
                    try { context = await listener.GetContextAsync(); }
                    catch (Exception) when (!listener.IsListening) { break; }
                    _ = Task.Run(() => HandleAsync(context));
                }
            });
        }

        private async Task HandleAsync(HttpListenerContext context)
        {
            var response = context.Response;
            try
            {
                object result = null;
                var handled = false;
                foreach (var module in Modules)
                {
                    var call = module.Find(context);
                    if (call == null) continue;
                    result = await call();
                    handled = true;
                    break;
                }
                if (!handled)
                {
                    response.StatusCode = 404;
                }
                else
                {
                    // The result is serialized with Newtonsoft.Json, whereas EmbedIO's default
                    // response serializer uses Swan's JSON.
                    var bytes = Encoding.UTF8.GetBytes(JsonConvert.SerializeObject(result));
                    response.ContentType = "application/json; charset=utf-8";
                    response.ContentLength64 = bytes.Length;
                    await response.OutputStream.WriteAsync(bytes, 0, bytes.Length);
                }
            }
            catch (Exception)
            {
                // Any exception here gives a bare 500 with no body, whereas EmbedIO's default
                // exception handler sends an HTML error page.
                response.StatusCode = 500;
            }
            finally
            {
                response.Close();
            }
        }
    }
}

// Stands in for EmbedIO's Web API module, controller base class and route attribute (EmbedIO is
// not served by the NuGet registry): routes "{name}", optional "{name?}" and a parameter inside a
// segment, bound to the action's parameters by name.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using EmbedIO.Routing;

namespace EmbedIO.Routing
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class RouteAttribute : Attribute
    {
        public RouteAttribute(HttpVerbs verb, string route)
        {
            Verb = verb;
            Route = route;
            var pattern = Regex.Replace(route, @"(/)?\{(\w+)(\?)?\}|[^{/]+|/", m => !m.Groups[2].Success ? Regex.Escape(m.Value)
                : m.Groups[3].Success ? $"(?:{m.Groups[1].Value}(?<{m.Groups[2].Value}>[^/]*))?"
                : $"{m.Groups[1].Value}(?<{m.Groups[2].Value}>[^/]+)");
            regex = new Regex("^" + pattern + "$", RegexOptions.IgnoreCase);
        }

        private readonly Regex regex;

        public HttpVerbs Verb { get; }
        public string Route { get; }

        /// <summary>The route's parameters taken from the path, or null when the path does not match.</summary>
        public IDictionary<string, string> Match(string path)
        {
            var match = regex.Match(path);
            return match.Success
                ? regex.GetGroupNames().Skip(1).ToDictionary(n => n, n => match.Groups[n].Success && match.Groups[n].Length > 0 ? Uri.UnescapeDataString(match.Groups[n].Value) : null)
                : null;
        }
    }
}

namespace EmbedIO.WebApi
{
    public abstract class WebApiController
    {
        public IHttpContext HttpContext { get; internal set; }

        /// <summary>
        /// Here Request is the raw HttpListenerRequest, whereas in EmbedIO WebApiController.Request
        /// is an IHttpRequest.
        /// </summary>
        public HttpListenerRequest Request => HttpContext.Request;
    }

    public class WebApiModule
    {
        private readonly string baseRoute;
        private readonly List<(Type Controller, MethodInfo Action, RouteAttribute Route)> routes = new List<(Type, MethodInfo, RouteAttribute)>();

        public WebApiModule(string baseRoute)
        {
            this.baseRoute = baseRoute.TrimEnd('/');
        }

        public WebApiModule WithController<TController>() where TController : WebApiController, new()
        {
            foreach (var action in typeof(TController).GetMethods())
                foreach (var route in action.GetCustomAttributes<RouteAttribute>())
                    routes.Add((typeof(TController), action, route));
            return this;
        }

        /// <summary>The call of the action that takes this request, or null when no route and verb match.</summary>
        internal Func<Task<object>> Find(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            if (!path.StartsWith(baseRoute, StringComparison.OrdinalIgnoreCase)) return null;
            path = path.Substring(baseRoute.Length);
            foreach (var (controllerType, action, route) in routes)
            {
                if (route.Verb != HttpVerbs.Any && !string.Equals(route.Verb.ToString(), context.Request.HttpMethod, StringComparison.OrdinalIgnoreCase)) continue;
                var values = route.Match(path);
                if (values == null) continue;
                return async () =>
                {
                    var controller = (WebApiController)Activator.CreateInstance(controllerType);
                    controller.HttpContext = new Context(context);
                    var args = action.GetParameters().Select(p => values.TryGetValue(p.Name, out var v) && v != null
                        ? Convert.ChangeType(v, p.ParameterType) : null).ToArray();
                    // This cast only accepts actions that return Task, whereas EmbedIO also
                    // accepts synchronous actions.
                    var task = (Task)action.Invoke(controller, args);
                    await task;
                    return task.GetType().GetProperty("Result")?.GetValue(task);
                };
            }
            return null;
        }

        private class Context : IHttpContext
        {
            private readonly HttpListenerContext context;
            public Context(HttpListenerContext context) { this.context = context; }
            public HttpListenerRequest Request => context.Request;
            public HttpListenerResponse Response => context.Response;
        }
    }
}

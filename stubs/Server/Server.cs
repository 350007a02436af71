// Stand-in for the outside servers (the analytics collector, the game's server): one HTTP server on 127.0.0.1 with its
// state in memory. Each route group is a class of its own file implementing IRouteGroup, found by reflection; a new
// server makes a new instance of each group, so every server starts empty.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using System.Threading;

namespace StandInServer
{
	/// <summary>A request as a route sees it.</summary>
	public class Request
	{
		public string Method;
		/// <summary>The path, without the query.</summary>
		public string Path;
		/// <summary>The raw query, without the '?'.</summary>
		public string RawQuery;
		public Dictionary<string, string> Query;
		public byte[] Body;

		public string BodyText()
		{
			return Encoding.UTF8.GetString(Body);
		}

		/// <summary>The body read as a form (name=value&amp;...).</summary>
		public Dictionary<string, string> Form()
		{
			return Server.ParseQuery(BodyText());
		}
	}

	/// <summary>What a route answers.</summary>
	public class Response
	{
		public int Status = 200;
		public string ContentType = "text/plain; charset=utf-8";
		public byte[] Body = new byte[0];

		public static Response Text(string text, int status = 200)
		{
			return new Response { Status = status, Body = Encoding.UTF8.GetBytes(text) };
		}
	}

	/// <summary>A group of routes (one file each); Register adds them to the router.</summary>
	public interface IRouteGroup
	{
		void Register(Router router);
	}

	public class Router
	{
		private readonly Dictionary<string, Func<Request, Response>> routes_ = new Dictionary<string, Func<Request, Response>>();

		/// <summary>Adds the handler of a method ("GET", "POST", or "*" for any) and a path.</summary>
		public void Add(string method, string path, Func<Request, Response> handler)
		{
			routes_[method + " " + path] = handler;
		}

		public Response Handle(Request req)
		{
			Func<Request, Response> h;
			if (routes_.TryGetValue(req.Method + " " + req.Path, out h) || routes_.TryGetValue("* " + req.Path, out h)) {
				return h(req);
			}
			return Response.Text("not found: " + req.Path, 404);
		}
	}

	public sealed class Server : IDisposable
	{
		private readonly HttpListener listener_;
		private readonly Router router_ = new Router();
		private readonly object lock_ = new object();

		/// <summary>http://127.0.0.1:PORT (no slash at the end)</summary>
		public string BaseUrl { get; private set; }

		private Server(int port)
		{
			foreach (Type t in typeof(Server).Assembly.GetTypes()) {
				if (typeof(IRouteGroup).IsAssignableFrom(t) && !t.IsAbstract && !t.IsInterface) {
					((IRouteGroup)Activator.CreateInstance(t)).Register(router_);
				}
			}
			BaseUrl = "http://127.0.0.1:" + port;
			listener_ = new HttpListener();
			listener_.Prefixes.Add(BaseUrl + "/");
			listener_.Start();
			Thread th = new Thread(Loop);
			th.IsBackground = true;
			th.Start();
		}

		/// <summary>Starts a server on 127.0.0.1 at that port (0: a free port).</summary>
		public static Server Start(int port = 0)
		{
			if (port != 0) {
				return new Server(port);
			}
			for (int i = 0; ; i++) {
				TcpListener l = new TcpListener(IPAddress.Loopback, 0);
				l.Start();
				int free = ((IPEndPoint)l.LocalEndpoint).Port;
				l.Stop();
				try {
					return new Server(free);
				} catch (HttpListenerException) when (i < 10) {
				}
			}
		}

		private void Loop()
		{
			while (listener_.IsListening) {
				HttpListenerContext ctx;
				try {
					ctx = listener_.GetContext();
				} catch (Exception) {
					return;
				}
				ThreadPool.QueueUserWorkItem(_ => Serve(ctx));
			}
		}

		private void Serve(HttpListenerContext ctx)
		{
			Response res;
			try {
				Request req = new Request();
				req.Method = ctx.Request.HttpMethod;
				req.Path = ctx.Request.Url.AbsolutePath;
				req.RawQuery = ctx.Request.Url.Query.TrimStart('?');
				req.Query = ParseQuery(req.RawQuery);
				using (MemoryStream ms = new MemoryStream()) {
					ctx.Request.InputStream.CopyTo(ms);
					req.Body = ms.ToArray();
				}
				lock (lock_) {
					res = router_.Handle(req);
				}
			} catch (Exception e) {
				res = Response.Text(e.ToString(), 500);
			}
			try {
				ctx.Response.StatusCode = res.Status;
				ctx.Response.ContentType = res.ContentType;
				ctx.Response.ContentLength64 = res.Body.Length;
				ctx.Response.OutputStream.Write(res.Body, 0, res.Body.Length);
				ctx.Response.Close();
			} catch (Exception) {
			}
		}

		/// <summary>name=value&amp;... with %-escapes; a name given twice keeps its last value.</summary>
		public static Dictionary<string, string> ParseQuery(string q)
		{
			Dictionary<string, string> d = new Dictionary<string, string>();
			foreach (string part in q.Split('&')) {
				if (part.Length == 0) {
					continue;
				}
				int eq = part.IndexOf('=');
				string name = eq < 0 ? part : part.Substring(0, eq);
				string value = eq < 0 ? "" : part.Substring(eq + 1);
				d[WebUtility.UrlDecode(name)] = WebUtility.UrlDecode(value);
			}
			return d;
		}

		public void Dispose()
		{
			try {
				listener_.Stop();
				listener_.Close();
			} catch (Exception) {
			}
		}
	}
}

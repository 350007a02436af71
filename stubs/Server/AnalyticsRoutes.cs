// Stand-in for the analytics collector (Google Analytics' Measurement Protocol endpoint /collect): keeps every hit it
// receives; GET /collect/hits lists them, one query string a line, oldest first.
using System.Collections.Generic;
using System.Text;

namespace StandInServer
{
	public class AnalyticsRoutes : IRouteGroup
	{
		private readonly List<string> hits_ = new List<string>();

		public void Register(Router router)
		{
			router.Add("*", "/collect", req => {
				hits_.Add(req.Method == "POST" ? req.BodyText() : req.RawQuery);
				return Response.Text("");
			});
			router.Add("GET", "/collect/hits", req => {
				StringBuilder sb = new StringBuilder();
				foreach (string h in hits_) {
					sb.Append(h).Append('\n');
				}
				return Response.Text(sb.ToString());
			});
		}
	}
}

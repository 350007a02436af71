// Stand-in for the game's data migration server (behind Config.URL_PHP): start keeps the uploaded saves and
// answers a new data code; read answers the data of a pending code; complete marks it read; state answers a code's
// state (start, read, none); cancel ends a pending code. An unknown code answers an error.
using System;
using System.Collections.Generic;
using System.Text;

namespace StandInServer
{
	public class MigrationRoutes : IRouteGroup
	{
		private const string CHARS = "ABCDEFGHJKLMNPQRSTUVWXYZ23456789";
		private const int CODE_LENGTH = 10;

		private class Migration
		{
			public byte[] Data;
			public string State = "start";
		}

		private readonly Dictionary<string, Migration> codes_ = new Dictionary<string, Migration>();
		private readonly Random random_ = new Random();

		public void Register(Router router)
		{
			router.Add("POST", FriendRoutes.PHP + "/migration/start", Start);
			router.Add("GET", FriendRoutes.PHP + "/migration/read", req => Call(req, m => {
				if (m.State != "start") {
					return UnknownCode();
				}
				return FriendRoutes.Ok(Convert.ToBase64String(m.Data));
			}));
			router.Add("GET", FriendRoutes.PHP + "/migration/complete", req => Call(req, m => {
				if (m.State != "start") {
					return UnknownCode();
				}
				m.State = "read";
				return FriendRoutes.Ok("");
			}));
			router.Add("GET", FriendRoutes.PHP + "/migration/state", req => Call(req, m => FriendRoutes.Ok(m.State)));
			router.Add("GET", FriendRoutes.PHP + "/migration/cancel", req => Call(req, m => {
				if (m.State == "start") {
					m.State = "none";
				}
				return FriendRoutes.Ok(m.State);
			}));
		}

		private static Response UnknownCode()
		{
			return FriendRoutes.Ng(10, "データコードが正しくありません");
		}

		private Response Start(Request req)
		{
			StringBuilder code = new StringBuilder();
			do {
				code.Clear();
				for (int i = 0; i < CODE_LENGTH; i++) {
					code.Append(CHARS[random_.Next(CHARS.Length)]);
				}
			} while (codes_.ContainsKey(code.ToString()));
			codes_[code.ToString()] = new Migration { Data = req.Body };
			return FriendRoutes.Ok(code.ToString());
		}

		private Response Call(Request req, Func<Migration, Response> f)
		{
			string code;
			Migration m;
			if (!req.Query.TryGetValue("code", out code) || !codes_.TryGetValue(code, out m)) {
				return UnknownCode();
			}
			return f(m);
		}
	}
}

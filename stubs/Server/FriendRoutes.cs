// Stand-in for the game's friend server (the friend CGIs behind Config.URL_PHP): users registered with a
// nickname get an ID; they search each other by ID, apply, approve, refuse and delete, list their friends, incoming
// requests, friends made since their last list and a random suggestion; friend game data rows (t_gamedata_chal,
// t_gamedata_arena) are answered from rows a test puts with /gamedata/put. Answers: "OK" then lines, or "NG\tcode\ttext".
using System;
using System.Collections.Generic;
using System.Text;

namespace StandInServer
{
	public class FriendRoutes : IRouteGroup
	{
		/// <summary>The path of Config.URL_PHP as Config.Init makes it (Android, PID 25), under which the game's routes are.</summary>
		public const string PHP = "/j7hjT4ua/gm25/903/php";

		/// <summary>The most friends a user may have.</summary>
		public const int FRIEND_MAX = 20;

		private const int STATE_APPLY = 1;
		private const int STATE_FRIEND = 3;

		private class User
		{
			public string Id;
			public string Name;
			public List<string> Friends = new List<string>();
			public List<string> Applies = new List<string>();   // requests to this user
			public List<string> NewFriends = new List<string>();
		}

		private readonly Dictionary<string, User> users_ = new Dictionary<string, User>();
		private readonly Dictionary<string, Dictionary<string, string>> rows_ = new Dictionary<string, Dictionary<string, string>>();
		private readonly Random random_ = new Random();

		public void Register(Router router)
		{
			router.Add("GET", PHP + "/friend/regist", Regist);
			router.Add("GET", PHP + "/friend/list", req => Call(req, List));
			router.Add("GET", PHP + "/friend/search", req => Call(req, Search));
			router.Add("GET", PHP + "/friend/apply", req => Call(req, Apply));
			router.Add("GET", PHP + "/friend/approve", req => Call(req, Approve));
			router.Add("GET", PHP + "/friend/refuse", req => Call(req, Refuse));
			router.Add("POST", PHP + "/gamedata", GameData);
			router.Add("POST", PHP + "/gamedata/put", PutGameData);
		}

		public static Response Ok(string lines)
		{
			return Response.Text("OK\n" + lines);
		}

		public static Response Ng(int code, string text)
		{
			return Response.Text("NG\t" + code + "\t" + text);
		}

		private static string Get(Request req, string name)
		{
			string v;
			return req.Query.TryGetValue(name, out v) ? v : null;
		}

		private Response Regist(Request req)
		{
			string id = Get(req, "id") ?? "";
			string name = Get(req, "name");
			User me;
			if (id.Length == 0) {
				if (name == null) {
					return Ng(2, "名前を入力してください");
				}
				me = new User();
				do {
					me.Id = random_.Next(100000000, 1000000000).ToString();
				} while (users_.ContainsKey(me.Id));
				users_[me.Id] = me;
			} else if (!users_.TryGetValue(id, out me)) {
				return Ng(1, "登録されていないIDです");
			}
			if (name != null) {
				me.Name = name;
			}
			return Ok(me.Id);
		}

		/// <summary>Runs a call of a registered user (id) about another (target, if given).</summary>
		private Response Call(Request req, Func<User, User, Response> f)
		{
			User me;
			if (!users_.TryGetValue(Get(req, "id") ?? "", out me)) {
				return Ng(1, "登録されていないIDです");
			}
			User target = null;
			string tid = Get(req, "target");
			if (tid != null && !users_.TryGetValue(tid, out target)) {
				return Ng(1, "ID:" + tid + "のユーザーは見つかりません");
			}
			return f(me, target);
		}

		private static string Line(string tag, User u, int state)
		{
			return tag + "\t" + u.Id + "\t" + Uri.EscapeDataString(u.Name) + "\t" + state + "\n";
		}

		private Response List(User me, User none)
		{
			StringBuilder sb = new StringBuilder();
			sb.Append("max\t").Append(FRIEND_MAX).Append('\n');
			foreach (string f in me.Friends) {
				sb.Append(Line("friend", users_[f], STATE_FRIEND));
			}
			foreach (string a in me.Applies) {
				sb.Append(Line("apply", users_[a], STATE_APPLY));
			}
			foreach (string n in me.NewFriends) {
				sb.Append(Line("new", users_[n], STATE_FRIEND));
			}
			me.NewFriends.Clear();
			List<User> others = new List<User>();
			foreach (User u in users_.Values) {
				if (u != me && !me.Friends.Contains(u.Id) && !me.Applies.Contains(u.Id) && !u.Applies.Contains(me.Id)) {
					others.Add(u);
				}
			}
			if (others.Count > 0) {
				sb.Append(Line("random", others[random_.Next(others.Count)], 0));
			}
			return Ok(sb.ToString());
		}

		private Response Search(User me, User target)
		{
			if (target == null || target == me) {
				return Ng(1, "ユーザーが見つかりません");
			}
			int state = me.Friends.Contains(target.Id) ? STATE_FRIEND : target.Applies.Contains(me.Id) ? STATE_APPLY : 0;
			return Ok(Line("user", target, state));
		}

		private Response Apply(User me, User target)
		{
			if (target == null || target == me) {
				return Ng(1, "ユーザーが見つかりません");
			}
			if (me.Friends.Contains(target.Id)) {
				return Ng(3, "<0>さんは|既にフレンドです");
			}
			if (target.Applies.Contains(me.Id)) {
				return Ng(3, "<0>さんには|既に申請しています");
			}
			if (me.Applies.Contains(target.Id)) {
				return Ng(3, "<0>さんから|申請が届いています");
			}
			Response full = CheckFull(me, target);
			if (full != null) {
				return full;
			}
			target.Applies.Add(me.Id);
			return Ok("");
		}

		/// <summary>The error when either user has FRIEND_MAX friends, else null.</summary>
		private Response CheckFull(User me, User other)
		{
			if (me.Friends.Count >= FRIEND_MAX) {
				return Ng(4, "フレンドがいっぱいです&ﾌﾚﾝﾄﾞは<friend_max>人まで登録できます");
			}
			if (other.Friends.Count >= FRIEND_MAX) {
				return Ng(4, "<0>さんのフレンドが|いっぱいです");
			}
			return null;
		}

		private Response Approve(User me, User from)
		{
			if (from == null || !me.Applies.Contains(from.Id)) {
				return Ng(3, "<0>さんからの|申請はありません");
			}
			Response full = CheckFull(me, from);
			if (full != null) {
				return full;
			}
			me.Applies.Remove(from.Id);
			from.Applies.Remove(me.Id);
			me.Friends.Add(from.Id);
			from.Friends.Add(me.Id);
			me.NewFriends.Add(from.Id);
			from.NewFriends.Add(me.Id);
			return Ok("");
		}

		/// <summary>Refuses a request or deletes a friend, on both sides; the other user is not told.</summary>
		private Response Refuse(User me, User other)
		{
			if (other == null) {
				return Ng(1, "ユーザーが見つかりません");
			}
			me.Applies.Remove(other.Id);
			other.Applies.Remove(me.Id);
			me.Friends.Remove(other.Id);
			other.Friends.Remove(me.Id);
			me.NewFriends.Remove(other.Id);
			other.NewFriends.Remove(me.Id);
			return Ok("");
		}

		/// <summary>Body lines "friendId\tslot\tcol,col"; answers "friendId\tslot[\tcol=value...]" with the columns the row has.</summary>
		private Response GameData(Request req)
		{
			string table = Get(req, "table");
			StringBuilder sb = new StringBuilder();
			foreach (string line in req.BodyText().Split('\n')) {
				if (line.Length == 0) {
					continue;
				}
				string[] f = line.Split('\t');
				sb.Append(f[0]).Append('\t').Append(f[1]);
				Dictionary<string, string> row;
				if (rows_.TryGetValue(table + "/" + f[0] + "/" + f[1], out row)) {
					foreach (string col in f[2].Split(',')) {
						if (row.ContainsKey(col)) {
							sb.Append('\t').Append(col).Append('=').Append(Uri.EscapeDataString(row[col]));
						}
					}
				}
				sb.Append('\n');
			}
			return Ok(sb.ToString());
		}

		/// <summary>Puts a row's columns (the body, a form) for ?table=&amp;id=&amp;slot=: how a test fills a friend's rows.</summary>
		private Response PutGameData(Request req)
		{
			string key = Get(req, "table") + "/" + Get(req, "id") + "/" + (Get(req, "slot") ?? "0");
			Dictionary<string, string> row;
			if (!rows_.TryGetValue(key, out row)) {
				rows_[key] = row = new Dictionary<string, string>();
			}
			foreach (KeyValuePair<string, string> kv in req.Form()) {
				row[kv.Key] = kv.Value;
			}
			return Ok("");
		}
	}
}

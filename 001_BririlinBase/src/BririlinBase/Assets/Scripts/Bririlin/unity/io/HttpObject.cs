using System;
using System.IO;
using System.Net.Http;

namespace bririlin.unity.io
{
	/// <summary>
	/// HTTP通信 (失敗したら IOException を投げる)
	/// </summary>
	public class HttpObject
	{
		private static readonly HttpClient client_ = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };

		private readonly bool post_;

		/// <param name="post">true: data を POST で送る、false: GET</param>
		public HttpObject(bool post)
		{
			post_ = post;
		}

		/// <summary>
		/// url に接続する
		/// </summary>
		/// <param name="data">POST するデータ (GET のときは使わない)</param>
		/// <param name="read">true: 応答の本文を返す、false: null を返す</param>
		public byte[] Connect(string url, byte[] data, bool read)
		{
			HttpRequestMessage req = new HttpRequestMessage(post_ ? HttpMethod.Post : HttpMethod.Get, url);
			if (post_) {
				req.Content = new ByteArrayContent(data ?? new byte[0]);
				req.Content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
			}
			try {
				using (HttpResponseMessage res = client_.Send(req)) {
					if (!res.IsSuccessStatusCode) {
						throw new IOException("HTTP " + (int)res.StatusCode + " " + url);
					}
					if (!read) {
						return null;
					}
					using (MemoryStream ms = new MemoryStream()) {
						res.Content.ReadAsStream().CopyTo(ms);
						return ms.ToArray();
					}
				}
			} catch (HttpRequestException e) {
				throw new IOException(e.Message + " " + url, e);
			} catch (System.Threading.Tasks.TaskCanceledException e) {
				throw new IOException("timeout " + url, e);
			}
		}
	}
}

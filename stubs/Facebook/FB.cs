// Stand-in for the Facebook SDK (Facebook.Unity): the Graph API answers /me?fields=... from a local
// profile that the host or a test sets in FB.Profile, a call of this stand-in only; with no
// profile every request answers with an error.
using System.Collections.Generic;
using System.Linq;

namespace Facebook.Unity
{
	public enum HttpMethod { GET, POST, DELETE }

	public delegate void FacebookDelegate<T>(T result);

	public interface IGraphResult
	{
		string Error { get; }
		IDictionary<string, object> ResultDictionary { get; }
	}

	public static class FB
	{
		public static Dictionary<string, object> Profile;

		public static void API(string query, HttpMethod method, FacebookDelegate<IGraphResult> callback = null)
		{
			var result = new GraphResult();
			if (Profile == null || !query.StartsWith("/me"))
			{
				result.Error = "Not logged in";
			}
			else
			{
				string fields = query.Contains("fields=") ? query.Substring(query.IndexOf("fields=") + 7) : "id,name";
				foreach (string field in fields.Split(',').Where(Profile.ContainsKey))
					result.ResultDictionary[field] = Profile[field];
			}
			callback?.Invoke(result);
		}

		private sealed class GraphResult : IGraphResult
		{
			public string Error { get; set; }
			public IDictionary<string, object> ResultDictionary { get; } = new Dictionary<string, object>();
		}
	}
}

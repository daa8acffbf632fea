// Stand-in of the Facebook SDK for Unity (not Facebook): the login token of a user, the same at each login of that user; the tokens issued can be looked up, as a server checks them with Facebook.
namespace Facebook.Unity
{
	using System;
	using System.Collections.Generic;

	public class AccessToken
	{
		private static readonly Dictionary<string, AccessToken> Issued = new Dictionary<string, AccessToken>();

		internal AccessToken(string userId, IEnumerable<string> permissions)
		{
			this.TokenString = "fb-token-" + userId;
			this.UserId = userId;
			this.Permissions = new List<string>(permissions);
			this.ExpirationTime = DateTime.UtcNow.AddDays(60);
			AccessToken.Issued[this.TokenString] = this;
		}

		/// <summary>Null until a login.</summary>
		public static AccessToken CurrentAccessToken { get; internal set; }

		public string TokenString { get; private set; }

		public string UserId { get; private set; }

		public IEnumerable<string> Permissions { get; private set; }

		public DateTime ExpirationTime { get; private set; }

		/// <summary>The token of that string if it was issued and has not expired, else null.</summary>
		public static AccessToken Find(string tokenString)
		{
			AccessToken token;
			return tokenString != null && AccessToken.Issued.TryGetValue(tokenString, out token) && token.ExpirationTime > DateTime.UtcNow ? token : null;
		}
	}
}

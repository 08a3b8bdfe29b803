// Stand-in for the Facebook SDK for Unity (SDK 6 style: FB, FBResult, FacebookDelegate in namespace Facebook):
// not the real SDK; no network. FB.Login signs in as the account named by the environment variable FB_USER;
// with FB_USER empty or unset the login is cancelled and FB stays logged out.
using System;

namespace Facebook
{
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);
	public delegate void FacebookDelegate(FBResult result);

	public class FBResult
	{
		public string Text { get; private set; }

		internal FBResult(string text)
		{
			Text = text;
		}

		public override string ToString()
		{
			return Text;
		}
	}

	public static class FB
	{
		const string TokenPrefix = "token-";

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		public static string AccessToken { get; private set; }
		public static string UserId { get; private set; }

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity = null, string authResponse = null)
		{
			IsInitialized = true;
			if (onInitComplete != null)
				onInitComplete();
		}

		public static void Login(string scope, FacebookDelegate callback = null)
		{
			if (!IsInitialized)
				throw new InvalidOperationException("FB.Login called before FB.Init");

			string name = Environment.GetEnvironmentVariable("FB_USER");
			FBResult result;
			if (string.IsNullOrEmpty(name))
			{
				IsLoggedIn = false;
				AccessToken = "";
				UserId = "";
				result = new FBResult("login cancelled");
			}
			else
			{
				IsLoggedIn = true;
				AccessToken = TokenFor(name);
				UserId = "fbid-" + name;
				result = new FBResult("logged in as " + name);
			}
			if (callback != null)
				callback(result);
		}

		// The access token of a user, and back: the GameSparks stand-in finds the user's name from the token.
		internal static string TokenFor(string name)
		{
			return TokenPrefix + name;
		}

		internal static string NameOfToken(string token)
		{
			return token.StartsWith(TokenPrefix, StringComparison.Ordinal) ? token.Substring(TokenPrefix.Length) : token;
		}
	}
}

// Imported by the sources, nothing of them used: a placeholder makes each namespace exist.
namespace Facebook.Unity
{
	internal static class Placeholder
	{
	}
}

namespace Facebook.MiniJSON
{
	internal static class Placeholder
	{
	}
}

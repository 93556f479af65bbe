// Stand-in for the Facebook SDK (Facebook.Unity), a sign-in and sharing service that is not rebuilt:
// init and login succeed at once; ShareLink prints and keeps what it was given and answers success
// with no post id.
using System;
using System.Collections.Generic;

namespace Facebook.Unity {
	public delegate void FacebookDelegate<T>(T result);
	public delegate void InitDelegate();
	public delegate void HideUnityDelegate(bool isUnityShown);

	public interface ILoginResult {
	}

	public interface IShareResult {
		bool Cancelled { get; }
		string Error { get; }
		string PostId { get; }
	}

	public static class FB {
		private class Result : ILoginResult, IShareResult {
			public bool Cancelled { get { return false; } }
			public string Error { get { return null; } }
			public string PostId { get { return null; } }
		}

		public static bool IsInitialized { get; private set; }
		public static bool IsLoggedIn { get; private set; }
		/// <summary>What the last ShareLink was given.</summary>
		public static (Uri link, string title, string description) LastShare;

		public static void Init(InitDelegate onInitComplete, HideUnityDelegate onHideUnity) {
			IsInitialized = true;
			onInitComplete();
		}

		public static void LogInWithReadPermissions(IEnumerable<string> permissions, FacebookDelegate<ILoginResult> callback) {
			IsLoggedIn = true;
			callback(new Result());
		}

		public static void ShareLink(Uri contentURL, string contentTitle, string contentDescription, Uri photoURL, FacebookDelegate<IShareResult> callback) {
			LastShare = (contentURL, contentTitle, contentDescription);
			Console.WriteLine("Facebook share: " + contentURL + " | " + contentTitle + " | " + contentDescription);
			callback(new Result());
		}
	}
}

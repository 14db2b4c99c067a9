// Stand-in for the Facebook SDK: nobody is logged in (FB.IsLoggedIn is false) and app events go
// nowhere; no call leaves the machine.
using System.Collections.Generic;

namespace Facebook
{
}

namespace Facebook.Unity
{
	public static class FB
	{
		public static bool IsLoggedIn { get { return false; } }

		public static void LogAppEvent(string logEvent, float? valueToSum = null, Dictionary<string, object> parameters = null)
		{
		}
	}
}

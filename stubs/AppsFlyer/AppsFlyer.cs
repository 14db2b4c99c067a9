// Stand-in for the AppsFlyer attribution SDK: the calls are taken and nothing is tracked; no call
// leaves the machine.
using System.Collections.Generic;

public static class AppsFlyer
{
	public static void setAppsFlyerKey(string key) { }
	public static void setAppID(string appID) { }
	public static void setIsDebug(bool isDebug) { }
	public static void createValidateInAppListener(string objectName, string callbackMethod, string callbackFailedMethod) { }
	public static void loadConversionData(string objectName, string callbackMethod, string callbackFailedMethod) { }
	public static void trackAppLaunch() { }
	public static void trackEvent(string eventName, string eventValue) { }
	public static void trackRichEvent(string eventName, Dictionary<string, string> eventValues) { }
	public static void validateReceipt(string publicKey, string purchaseData, string signature) { }
}

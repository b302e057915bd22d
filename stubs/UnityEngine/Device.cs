// Stand-in for the phone's Java side (the plug-ins that AndroidJavaObject reaches); see the README.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
	public static class Device
	{
		// The app version the device reports (the build's version setting).
		public static string appVersion = "1.0.0";

		// The store answers every purchase unpaid (user cancel); only a test sets this to make it pay.
		public static bool storePays = false;

		// The Java static fields of the player class that hold the plug-ins.
		static readonly string[] plugins = { "osPlatform", "draveLioervice", "billingPlatform", "socialPlatform" };

		// Every call that the game makes on an AndroidJavaObject/AndroidJavaClass ends here.
		public static T Answer<T>(string className, string method, object[] args)
		{
			if (args == null) args = new object[0];
			object answer = null;
			switch (className)
			{
				case "osPlatform": answer = OSPlatform(method, args); break;
				case "draveLioervice": answer = Service(method, args); break;
				case "billingPlatform": answer = Billing(method, args); break;
				case "socialPlatform": answer = Social(method, args); break;
				default:
					string field = (method == "GetStatic" || method == "Get") && args.Length > 0 ? args[0] as string : method;
					if (Array.IndexOf(plugins, field) >= 0) answer = new AndroidJavaObject(field);
					break;
			}
			return answer is T ? (T)answer : default(T);
		}

		static object OSPlatform(string method, object[] args)
		{
			switch (method)
			{
				case "GetAppVersion": return appVersion;
				case "GetSystemSecretKey": return SHA256.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
				case "CheckHack": return string.Empty;
				// The web view opens its page the way this machine opens a URL.
				case "CreateWebView": Application.OpenURL(args[4] as string); break;
				case "SystemAlertDialog": Debug.Log("AlertDialog: " + args[0] + " " + args[1]); break;
			}
			return null;
		}

		static object Service(string method, object[] args)
		{
			const string reciver = "DraveLioervice_PluginReciver";
			switch (method)
			{
				case "SystemInfo": Post(reciver, "SucceedSystemInfo", SystemInfo()); break;
				case "ShowNotice": Post(reciver, "OnOkShowNotice", string.Empty); break;
				// The phone's web view opens the service page of that type; here it opens it as "webview:<type>".
				case "Webview": Application.OpenURL("webview:" + args[0]); Post(reciver, "OnCloseWebview", string.Empty); break;
				case "Review": Post(reciver, "SuccessReview", string.Empty); break;
				// This machine has no game center and no FaceBook app.
				case "ConnectGameCenter": Post(reciver, "FailedGameCenteConnect", "NotSupported"); break;
				case "SendScoreToGameCenter": Post(reciver, "FailedSendScore", "NotSupported"); break;
				case "SendAchievementToGameCenter": Post(reciver, "FailedSendAchievement", "NotSupported"); break;
				case "FaceBookInviteMessage": Post(reciver, "FailFaceBookInviteMessage", "NotSupported"); break;
				// The certificate value is the token the game hands in; the game server judges it.
				case "SecurityInit": return args[0] as string;
			}
			return null;
		}

		static string SystemInfo()
		{
			CultureInfo culture = CultureInfo.CurrentCulture;
			string country = culture.Name.Contains("-") ? new RegionInfo(culture.Name).TwoLetterISORegionName : string.Empty;
			string language = culture.Name.Length > 0 ? culture.TwoLetterISOLanguageName : "en";
			long total = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes;
			long used = Environment.WorkingSet;
			var info = new Dictionary<string, string> {
				{ "country", country },
				{ "language", language },
				{ "localtime", DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture) },
				{ "timezone", TimeZoneInfo.Local.Id },
				{ "totalmemory", total.ToString() },
				{ "freememory", (total - used).ToString() },
				{ "usedmemory", used.ToString() },
			};
			return Json(info);
		}

		static object Billing(string method, object[] args)
		{
			const string reciver = "BillingPlatform_PluginReciver";
			// The store build is told apart by its arguments: Raven's purchase and gift calls take 4.
			bool raven = args.Length == 4;
			string cancel = raven ? "R_2000" : "PURCHASE_CANCELD";
			switch (method)
			{
				case "Initialize": Post(reciver, "SuccessInitialize", string.Empty); break;
				case "GetStoreType": return "googleplay";
				case "ChangeStore": Post(reciver, "SucceedChangeStore", string.Empty); break;
				// A paid purchase stays pending on the store until the game consumes it.
				case "GetRemainTransaction":
					if (unconsumed.Count == 0) Post(reciver, "FailTransaction", string.Empty);
					else Post(reciver, "SucceedTransaction", "{\"data\":[" + string.Join(",", unconsumed) + "]}");
					break;
				case "ConsumeItems": unconsumed.Clear(); break;
				case "Purchase":
					if (!storePays) { Post(reciver, "FailPurchase", cancel); break; }
					if (!raven) { Post(reciver, "SuccessPurchase", Json(new Dictionary<string, string> { { "ItemID", args[0] as string } })); break; }
					var receipt = new Dictionary<string, string> {
						{ "transactionId", Convert.ToString(args[0]) },
						{ "purchaseData", Json(new Dictionary<string, string> { { "productId", Convert.ToString(args[1]) }, { "orderId", "device." + Convert.ToString(args[0]) } }) },
						{ "signature", string.Empty },
						{ "receiptData", string.Empty },
						{ "marketTID", "device." + Convert.ToString(args[0]) },
					};
					Post(reciver, "SuccessPurchase", "{\"data\":[" + Json(receipt) + "]}");
					unconsumed.Add(Json(receipt));
					break;
				case "PurchaseSendPresent":
					if (!storePays) { Post(reciver, "FailPurchaseSendPresent", cancel); break; }
					if (!raven) { Post(reciver, "SuccessPurchaseSendPresent", Json(new Dictionary<string, string> { { "userId", args[0] as string }, { "rcvAcountSeq", args[11] as string } })); break; }
					Post(reciver, "SuccessPurchaseSendPresent", "{\"itemId\":\"" + Escape(Convert.ToString(args[2])) + "\",\"receiverAccountSeq\":" + Convert.ToInt64(args[3]) + "}");
					break;
			}
			return null;
		}

		static object Social(string method, object[] args)
		{
			const string reciver = "SocialPlatform_PluginReciver";
			string user = Environment.UserName;
			switch (method)
			{
				case "GetLocalUser": Post(reciver, "SucceedGetUserInfo", Json(new Dictionary<string, string> { { "cn", user }, { "user_id", user }, { "nickname", user }, { "profileImageUrl", string.Empty }, { "profile_image_url", string.Empty } })); break;
				case "GetAppFriendList": Post(reciver, "SuccessAppFriendList", "{\"playedList\":[],\"unplayedList\":[]}"); break;
				case "SendMessage":
				case "InviteFriend": Post(reciver, "SuccessSendMessage", string.Empty); break;
				case "GetAccessToken":
				case "GetClientID": return user;
			}
			return null;
		}

		static string Json(Dictionary<string, string> values)
		{
			var s = new StringBuilder("{");
			foreach (var pair in values)
				s.Append(s.Length > 1 ? "," : "").Append('"').Append(pair.Key).Append("\":\"").Append(Escape(pair.Value)).Append('"');
			return s.Append('}').ToString();
		}

		static string Escape(string value)
		{
			return (value ?? string.Empty).Replace("\\", "\\\\").Replace("\"", "\\\"");
		}

		// Answers reach the receiver object by SendMessage on a later frame, as the plug-in's UnitySendMessage does.
		static readonly List<KeyValuePair<int, string[]>> pending = new List<KeyValuePair<int, string[]>>();
		// The store's receipts of paid purchases that the game has not consumed yet.
		static readonly List<string> unconsumed = new List<string>();
		static DevicePump pump;

		static void Post(string objectName, string method, string arg)
		{
			if (pump == null)
			{
				// A new engine run: what was posted to the old one is dropped.
				pending.Clear();
				unconsumed.Clear();
				GameObject go = new GameObject("Device");
				Object.DontDestroyOnLoad(go);
				pump = go.AddComponent<DevicePump>();
			}
			pending.Add(new KeyValuePair<int, string[]>(Time.frameCount, new[] { objectName, method, arg }));
		}

		internal static void Deliver()
		{
			foreach (var message in pending.ToArray())
			{
				if (message.Key >= Time.frameCount) continue;
				pending.Remove(message);
				GameObject go = GameObject.Find(message.Value[0]);
				if (go != null) go.SendMessage(message.Value[1], message.Value[2]);
				else Debug.LogWarning("Device: no receiver " + message.Value[0] + " for " + message.Value[1]);
			}
		}
	}

	class DevicePump : MonoBehaviour
	{
		void Update()
		{
			Device.Deliver();
		}
	}
}

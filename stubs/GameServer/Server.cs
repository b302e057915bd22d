// Stand-in for the game server: the listener, the envelope, the encryption, the data bundles and the account records.
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Text.Json.Nodes;

namespace GameServer;

public class ServerError : Exception
{
	public ServerError(string code) : base(code) { }
}

public partial class Server
{
	public const int DefaultPort = 8980;

	delegate JsonObject Handler(Account account, JsonObject req);

	readonly Dictionary<string, Handler> m_Routes = new Dictionary<string, Handler>();
	readonly HashSet<string> m_OpenRoutes = new HashSet<string>();
	readonly Dictionary<string, JsonObject> m_Data = new Dictionary<string, JsonObject>();
	readonly Dictionary<long, Account> m_Accounts = new Dictionary<long, Account>();
	readonly Random m_Random = new Random();
	HttpListener m_Listener;
	long m_NextSeq = 1000;

	public string DataDir { get; }
	public int Port { get; private set; }
	// The key and IV handed out at login; the data bundles are encrypted with them too.
	public string CryptoKey { get; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));
	public string InitialVector { get; } = Convert.ToBase64String(RandomNumberGenerator.GetBytes(16));

	// The server's own settings: open, no whitelist, any app version, these features on.
	public bool Maintenance { get; set; }
	public string MaintenanceStart { get; set; } = "";
	public string MaintenanceEnd { get; set; } = "";
	public HashSet<string> WhiteList { get; } = new HashSet<string>();
	public string AppVersion { get; set; }
	// The ladder's points can be spent (the roulette and its prize list).
	public bool PointUseStart { get; set; }
	public Dictionary<string, bool> Features { get; } = new Dictionary<string, bool>
	{
		["SendTire"] = true, ["RequestPresent"] = true, ["SendPresent"] = true, ["RivalChaseEvent"] = true,
		["CharacterRewardSell"] = true, ["loginAttendEvent"] = true, ["LetterEvent"] = true, ["FriendInvite"] = true,
	};

	public Server(string dataDir = null)
	{
		DataDir = dataDir ?? FindDataDir();
		foreach (string file in Directory.GetFiles(DataDir, "*.json"))
			m_Data[Path.GetFileNameWithoutExtension(file)] = JsonNode.Parse(File.ReadAllText(file)).AsObject();
		AddTitle();
		AddCars();
		AddDrivers();
		AddShop();
		AddSocial();
		AddEvents();
		AddRace();
	}

	static string FindDataDir()
	{
		foreach (string start in new[] { Directory.GetCurrentDirectory(), AppContext.BaseDirectory })
			for (var dir = new DirectoryInfo(start); dir != null; dir = dir.Parent)
				if (File.Exists(Path.Combine(dir.FullName, "data", "CarDataBase.json")))
					return Path.Combine(dir.FullName, "data");
		throw new DirectoryNotFoundException("data/CarDataBase.json not found above " + Directory.GetCurrentDirectory());
	}

	public IReadOnlyDictionary<long, Account> Accounts => m_Accounts;

	public Account FindAccount(string cn)
	{
		lock (m_Accounts) return m_Accounts.Values.FirstOrDefault(a => a.Cn == cn);
	}

	public JsonObject Data(string name) => m_Data[name];

	public void Start(int port)
	{
		Port = port;
		m_Listener = new HttpListener();
		m_Listener.Prefixes.Add($"http://127.0.0.1:{port}/");
		m_Listener.Start();
		Task.Run(Loop);
	}

	public void Stop()
	{
		m_Listener?.Close();
		m_Listener = null;
	}

	async Task Loop()
	{
		var listener = m_Listener;
		while (listener.IsListening)
		{
			HttpListenerContext context;
			try { context = await listener.GetContextAsync(); }
			catch (Exception) { return; }
			_ = Task.Run(() => Answer(context));
		}
	}

	void Answer(HttpListenerContext context)
	{
		byte[] reply;
		try { reply = Process(context.Request); }
		catch (Exception e)
		{
			Console.Error.WriteLine(e);
			context.Response.StatusCode = 500;
			reply = System.Array.Empty<byte>();
		}
		if (reply == null)
		{
			context.Response.StatusCode = 404;
			reply = System.Array.Empty<byte>();
		}
		context.Response.ContentLength64 = reply.Length;
		context.Response.OutputStream.Write(reply);
		context.Response.Close();
	}

	byte[] Process(HttpListenerRequest request)
	{
		string path = request.Url.AbsolutePath;
		if (path.StartsWith("/cdn/")) return Bundle(path.Substring(5));

		string body = new StreamReader(request.InputStream, Encoding.UTF8).ReadToEnd().Trim();
		// A crypto body sent before login falls back to plain text in the game, so only a non-JSON body is decrypted.
		bool crypto = (request.ContentType ?? "").Contains("crypto") && body.Length > 0 && body[0] != '{';
		if (crypto) body = Decrypt(body);
		JsonObject root = body.Length > 0 ? JsonNode.Parse(body).AsObject() : new JsonObject();
		JsonObject req = root.Count == 1 && root.First().Value is JsonObject inner ? inner : root;

		Handler handler;
		if (!m_Routes.TryGetValue(path, out handler) && !m_Routes.TryGetValue(path.TrimEnd('/'), out handler) && !m_Routes.TryGetValue(path + "/", out handler))
			return null;

		JsonObject answer;
		Account account = null;
		lock (m_Accounts)
		{
			try
			{
				if (AppVersion != null && request.Headers["AppVersion"] != AppVersion)
					throw new ServerError(path.StartsWith("/service/inspection") ? "SVC_9002" : "SVC_9001");
				if (!m_OpenRoutes.Contains(path))
				{
					m_Accounts.TryGetValue((long?)req["accountSeq"] ?? 0, out account);
					if (account == null) throw new ServerError("SVC_1003");
				}
				answer = handler(account, req);
				answer["success"] = true;
				answer["errorCode"] = "";
			}
			catch (ServerError e)
			{
				answer = e is LoginRefused refused ? refused.Answer : new JsonObject { ["success"] = false, ["errorCode"] = e.Message };
			}
			if (account != null && !answer.ContainsKey("token")) answer["token"] = account.Token;
		}
		string text = answer.ToJsonString();
		return Encoding.UTF8.GetBytes(crypto ? Encrypt(text) : text);
	}

	void On(string path, Handler handler) => m_Routes[path] = handler;

	// Routes answered without an account: those before login and those whose body names none.
	void OnOpen(string path, Handler handler)
	{
		m_Routes[path] = handler;
		m_OpenRoutes.Add(path);
	}

	System.Security.Cryptography.Aes MakeAes()
	{
		var aes = System.Security.Cryptography.Aes.Create();
		aes.Mode = CipherMode.CBC;
		aes.Padding = PaddingMode.PKCS7;
		aes.Key = Convert.FromBase64String(CryptoKey);
		aes.IV = Convert.FromBase64String(InitialVector);
		return aes;
	}

	public string Encrypt(string text)
	{
		using var aes = MakeAes();
		byte[] plain = Encoding.UTF8.GetBytes(text);
		return Convert.ToBase64String(aes.CreateEncryptor().TransformFinalBlock(plain, 0, plain.Length));
	}

	public string Decrypt(string base64)
	{
		using var aes = MakeAes();
		byte[] cipher = Convert.FromBase64String(base64);
		return Encoding.UTF8.GetString(aes.CreateDecryptor().TransformFinalBlock(cipher, 0, cipher.Length));
	}

	// The catalogue lists every data table as a DataBase bundle and each car's art as a Car bundle; a bundle is the table's text encrypted with the login key.
	byte[] Bundle(string name)
	{
		if (name == "catalogue")
		{
			var assets = new JsonArray();
			foreach (string table in m_Data.Keys.OrderBy(k => k))
				assets.Add(new JsonObject { ["name"] = table, ["ver"] = 1, ["type"] = "DataBase" });
			foreach (string car in CarNames())
				assets.Add(new JsonObject { ["name"] = car, ["ver"] = 1, ["type"] = "Car" });
			foreach (string atlas in CarIconAtlases())
				assets.Add(new JsonObject { ["name"] = atlas, ["ver"] = 1, ["type"] = "Atlas" });
			foreach (string boss in BossNames())
				assets.Add(new JsonObject { ["name"] = boss, ["ver"] = 1, ["type"] = "Boss" });
			foreach (string map in MapNames())
				assets.Add(new JsonObject { ["name"] = map, ["ver"] = 1, ["type"] = "Map" });
			return Encoding.UTF8.GetBytes(new JsonObject { ["cdnVersion"] = 1, ["assets"] = assets }.ToJsonString());
		}
		if (CarNames().Contains(name) || CarIconAtlases().Contains(name) || MapNames().Contains(name) || BossNames().Contains(name)) return new byte[0];
		return m_Data.TryGetValue(name, out var data) ? Encoding.UTF8.GetBytes(Encrypt(data.ToJsonString())) : null;
	}

	// A car's art bundle and the car icon atlases are missing art: an empty bundle, whose models and atlases load as blank placeholders.
	IEnumerable<string> CarNames() => Data("CarDataBase")["CarDataBase"]["CarInfoDB"]["CarDataArray"].AsArray().Select(c => (string)c["CarName"]);
	IEnumerable<string> CarIconAtlases() => Data("CarDataBase")["CarDataBase"]["CarInfoDB"]["CarDataArray"].AsArray().Select(c => (string)c["CarIconAtlas"]).Distinct();

	// The maps' art bundles (the shared background and each theme and tunnel of data/MapDB) are missing art too.
	IEnumerable<string> MapNames() => Data("MapDB").Select(t => t.Value).SelectMany(t => t["ThemeList"].AsArray().Select(m => (string)m["ThemeName"])
		.Concat(t["TunnelList"].AsArray().Select(n => (string)n))).Prepend("Background");

	IEnumerable<string> BossNames() => Data("BossDataBase")["BossDataBase"]["BossDB"]["BossInfo"].AsArray().Select(b => (string)b["BossName"]);

	Account NewAccount(string cn)
	{
		var account = new Account { Seq = ++m_NextSeq, Cn = cn };
		AddCar(account, 1, "C");
		account.SelectedCarSeq = account.Cars[0].Seq;
		m_Accounts[account.Seq] = account;
		return account;
	}

	Account AccountOf(string cn) => m_Accounts.Values.FirstOrDefault(a => a.Cn == cn) ?? NewAccount(cn);

	static void Spend(ref long balance, long cost, string code)
	{
		if (balance < cost) throw new ServerError(code);
		balance -= cost;
	}

	// Car rows of data/CarDataBase: carNo is CarIndex + 1.
	JsonObject CarRow(int carNo) =>
		Data("CarDataBase")["CarDataBase"]["CarInfoDB"]["CarDataArray"].AsArray().Select(c => c.AsObject()).FirstOrDefault(c => (int)c["CarIndex"] == carNo - 1)
		?? throw new ServerError("SVC_3001");

	JsonObject DriverRow(int serverIndex) =>
		Data("DriverDataBase")["DriverDataBase"]["DriverDataArray"].AsArray().Select(c => c.AsObject()).FirstOrDefault(c => (int)c["ServerIndex"] == serverIndex)
		?? throw new ServerError("SVC_4001");

	static JsonArray Rows<T>(IEnumerable<T> items, Func<T, JsonNode> map) => new JsonArray(items.Select(map).ToArray());
}

// Stand-in for the Unity engine: WWW as a real HTTP request, AssetBundle from the downloaded bytes, Caching, TextAsset.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW : IDisposable
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(30) };
		static readonly object gate = new object();
		static int inFlight;

		volatile bool m_Done;
		byte[] m_Bytes;
		string m_Error;
		AssetBundle m_Bundle;
		readonly int cacheVersion = -1;

		public string url { get; private set; }
		public bool isDone { get { return m_Done; } }
		public float progress { get { return m_Done ? 1 : 0; } }
		public string error { get { return m_Done ? m_Error : null; } }
		public byte[] bytes { get { return m_Done ? m_Bytes ?? new byte[0] : new byte[0]; } }
		public string text { get { return Encoding.UTF8.GetString(bytes); } }
		/// <summary>
		/// A blank 2x2 texture whatever was downloaded; Unity decodes the image held in the bytes.
		/// </summary>
		public Texture2D texture { get { return new Texture2D(2, 2); } }
		public AssetBundle assetBundle
		{
			get
			{
				if (m_Bundle == null && m_Done && m_Error == null) m_Bundle = new AssetBundle(m_Bytes) { name = url };
				return m_Bundle;
			}
		}

		public WWW(string url) : this(url, null, (IDictionary)null) { }
		public WWW(string url, byte[] postData) : this(url, postData, (IDictionary)null) { }
		public WWW(string url, byte[] postData, Hashtable headers) : this(url, postData, (IDictionary)headers) { }
		public WWW(string url, byte[] postData, Dictionary<string, string> headers) : this(url, postData, (IDictionary)headers) { }
		WWW(string url, byte[] postData, IDictionary headers, int version = -1)
		{
			this.url = url;
			cacheVersion = version;
			lock (gate) inFlight++;
			Task.Run(() => Fetch(postData, headers));
		}
		WWW(string url, int version, byte[] cached)
		{
			this.url = url;
			cacheVersion = version;
			m_Bytes = cached;
			m_Done = true;
		}

		async Task Fetch(byte[] postData, IDictionary headers)
		{
			try
			{
				if (url.StartsWith("file://")) m_Bytes = File.ReadAllBytes(new Uri(url).LocalPath);
				else
				{
					var request = new HttpRequestMessage(postData == null ? HttpMethod.Get : HttpMethod.Post, url);
					if (postData != null) request.Content = new ByteArrayContent(postData);
					if (headers != null)
						foreach (DictionaryEntry h in headers)
							if (!request.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString()) && request.Content != null)
							{
								request.Content.Headers.Remove(h.Key.ToString());
								request.Content.Headers.TryAddWithoutValidation(h.Key.ToString(), h.Value.ToString());
							}
					using (HttpResponseMessage response = await client.SendAsync(request))
					{
						m_Bytes = await response.Content.ReadAsByteArrayAsync();
						if (!response.IsSuccessStatusCode) m_Error = (int)response.StatusCode + " " + response.ReasonPhrase;
					}
				}
				if (m_Error == null && cacheVersion >= 0) Caching.Store(url, cacheVersion, m_Bytes);
			}
			catch (Exception e)
			{
				m_Error = e.InnerException != null ? e.InnerException.Message : e.Message;
			}
			m_Done = true;
			lock (gate) { inFlight--; Monitor.PulseAll(gate); }
		}

		/// <summary>While requests are in flight, a frame lasts up to its real duration so that game-time
		/// timeouts stay close to real time.</summary>
		internal static void WaitForPending(float seconds)
		{
			DateTime end = DateTime.UtcNow.AddSeconds(seconds);
			lock (gate)
				while (inFlight > 0)
				{
					TimeSpan left = end - DateTime.UtcNow;
					if (left <= TimeSpan.Zero) break;
					Monitor.Wait(gate, left);
				}
		}

		public static WWW LoadFromCacheOrDownload(string url, int version)
		{
			byte[] cached = Caching.Get(url, version);
			if (cached != null) return new WWW(url, version, cached);
			return new WWW(url, null, null, version);
		}

		public void Dispose() { }
	}

	public static class Caching
	{
		/// <summary>
		/// Kept only in memory for this process, unlike Unity's cache, which lives on disk across
		/// runs.
		/// </summary>
		static readonly Dictionary<string, KeyValuePair<int, byte[]>> store = new Dictionary<string, KeyValuePair<int, byte[]>>();

		internal static void Store(string url, int version, byte[] data) { lock (store) store[url] = new KeyValuePair<int, byte[]>(version, data); }
		internal static byte[] Get(string url, int version)
		{
			lock (store)
			{
				KeyValuePair<int, byte[]> v;
				return store.TryGetValue(url, out v) && v.Key == version ? v.Value : null;
			}
		}
		public static bool IsVersionCached(string url, int version) { return Get(url, version) != null; }
		public static bool CleanCache() { lock (store) store.Clear(); return true; }
	}

	public class AssetBundle : Object
	{
		readonly byte[] data;
		public AssetBundle(byte[] data) { this.data = data ?? new byte[0]; }
		public Object mainAsset { get { return new TextAsset(data) { name = name }; } }
		public Object Load(string name) { return Load(name, typeof(Object)); }
		public Object Load(string name, Type type)
		{
			if (type == typeof(TextAsset) || type == typeof(Object)) return new TextAsset(data) { name = name };
			// A model (e.g. Player_AVEO_C) is the blank model of its kind, Resources/AssetBundle/<kind>, unless it has its own descriptor.
			if (type == typeof(GameObject) && !Resources.Has(name)) return Resources.Load("AssetBundle/" + name.Split('_')[0], type);
			return Resources.Load(name, type);
		}
		public void Unload(bool unloadAllLoadedObjects) { }
	}

	public class TextAsset : Object
	{
		public TextAsset() : this(new byte[0]) { }
		public TextAsset(byte[] bytes)
		{
			this.bytes = bytes;
			text = new UTF8Encoding(false).GetString(bytes).TrimStart('\uFEFF');
		}
		public string text { get; private set; }
		public byte[] bytes { get; private set; }
		public override string ToString() { return text; }
	}
}

// Stand-in for the engine: WWW downloads from file:// or the local host, read on a background task and
// published only at frame starts, so runs repeat exactly.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class WWW
	{
		// Wall-clock time a frame start may wait for one request before it stops waiting for it.
		private const double WaitBudgetSeconds = 5.0;

		private static readonly List<WWW> s_pending = new List<WWW>();
		private static HttpClient s_http;

		private readonly Task _task;
		private long _waitDeadline; // Stopwatch ticks; 0 until a frame start first waits for it

		// Results written by the background task.
		private byte[] _resultBytes;
		private string _resultError;

		// Published state, read by the game.
		private bool _done;
		private byte[] _bytes;
		private string _error;

		public WWW(string url)
			: this(url, null)
		{
		}

		/// <summary>POST with the body as given (GET when postData is null).</summary>
		public WWW(string url, byte[] postData)
		{
			byte[] body = postData;
			string target = Resolve(url);
			_task = Task.Run(() => Load(target, body));
			s_pending.Add(this);
		}

		public bool isDone { get { return _done; } }

		public float progress { get { return _done ? 1f : 0f; } }

		/// <summary>Empty until done.</summary>
		public byte[] bytes { get { return _done && _bytes != null ? _bytes : new byte[0]; } }

		/// <summary>The bytes as UTF-8 (a leading byte-order mark is dropped); empty until done.</summary>
		public string text
		{
			get
			{
				byte[] b = bytes;
				int start = (b.Length >= 3 && b[0] == 0xEF && b[1] == 0xBB && b[2] == 0xBF) ? 3 : 0;
				return System.Text.Encoding.UTF8.GetString(b, start, b.Length - start);
			}
		}

		/// <summary>Null while loading and when fine.</summary>
		public string error { get { return _done ? _error : null; } }

		/// <summary>A new texture sized from the PNG header (8x8 when the bytes are not a PNG).</summary>
		public Texture2D texture
		{
			get
			{
				int w, h;
				if (_done && Texture2D.TryReadPngSize(_bytes, out w, out h))
					return new Texture2D(w, h);
				return new Texture2D(8, 8);
			}
		}

		private void Load(string url, byte[] postData)
		{
			try
			{
				if (url == null)
				{
					_resultError = "empty URL";
				}
				else if (url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				{
					string path = FilePath(url);
					if (File.Exists(path))
						_resultBytes = File.ReadAllBytes(path);
					else
						_resultError = "Couldn't open file " + path;
				}
				else
				{
					Uri uri;
					if (!Uri.TryCreate(url, UriKind.Absolute, out uri) || (uri.Scheme != "http" && uri.Scheme != "https"))
					{
						_resultError = "unsupported URL";
					}
					else if (uri.Host != "127.0.0.1" && !string.Equals(uri.Host, "localhost", StringComparison.OrdinalIgnoreCase))
					{
						_resultError = "host not allowed";
					}
					else
					{
						HttpRequestMessage request;
						if (postData != null)
						{
							request = new HttpRequestMessage(HttpMethod.Post, uri);
							ByteArrayContent content = new ByteArrayContent(postData);
							content.Headers.TryAddWithoutValidation("Content-Type", "application/x-www-form-urlencoded");
							request.Content = content;
						}
						else
						{
							request = new HttpRequestMessage(HttpMethod.Get, uri);
						}
						using (HttpResponseMessage response = Http().Send(request))
						{
							using (MemoryStream ms = new MemoryStream())
							{
								response.Content.ReadAsStream().CopyTo(ms);
								_resultBytes = ms.ToArray();
							}
							int code = (int)response.StatusCode;
							if (code >= 400)
								_resultError = code + " " + response.ReasonPhrase;
						}
					}
				}
			}
			catch (Exception e)
			{
				_resultError = e.Message;
			}
		}

		// A relative URL is resolved against the player's own URL (Application.srcValue), as a page
		// resolves it; it stays as given when that is not an absolute URL.
		private static string Resolve(string url)
		{
			if (url == null || url.StartsWith("file://", StringComparison.OrdinalIgnoreCase))
				return url;
			Uri absolute;
			if (Uri.TryCreate(url, UriKind.Absolute, out absolute) && absolute.Scheme != Uri.UriSchemeFile)
				return url;
			Uri baseUri;
			Uri resolved;
			string src = Application.srcValue;
			if (!string.IsNullOrEmpty(src) && Uri.TryCreate(src, UriKind.Absolute, out baseUri)
				&& Uri.TryCreate(baseUri, url, out resolved))
				return resolved.AbsoluteUri;
			return url;
		}

		// "file://" + a path; the path may hold "/../" parts and %-escapes.
		private static string FilePath(string url)
		{
			string path = Uri.UnescapeDataString(url.Substring("file://".Length));
			// file:///C:/dir -> C:/dir
			if (path.Length >= 3 && path[0] == '/' && char.IsLetter(path[1]) && path[2] == ':')
				path = path.Substring(1);
			try
			{
				return Path.GetFullPath(path);
			}
			catch (Exception)
			{
				return path;
			}
		}

		private static HttpClient Http()
		{
			if (s_http == null)
			{
				HttpClientHandler handler = new HttpClientHandler();
				handler.UseProxy = false; // local host only: never through a proxy
				handler.AllowAutoRedirect = false; // nor redirected to another host
				s_http = new HttpClient(handler);
				s_http.Timeout = TimeSpan.FromSeconds(30);
			}
			return s_http;
		}

		private void Publish()
		{
			_bytes = _resultBytes ?? new byte[0];
			_error = _resultError;
			_done = true;
		}

		// Called at every frame start: waits (bounded) for requests started earlier, then publishes the
		// finished ones in the order they were started.
		internal static void FrameStart()
		{
			if (s_pending.Count == 0)
				return;
			long now = Stopwatch.GetTimestamp();
			foreach (WWW w in s_pending)
			{
				if (w._waitDeadline == 0)
					w._waitDeadline = now + (long)(WaitBudgetSeconds * Stopwatch.Frequency);
			}
			for (int i = 0; i < s_pending.Count; i++)
			{
				WWW w = s_pending[i];
				if (w._task.IsCompleted)
					continue;
				long remaining = w._waitDeadline - Stopwatch.GetTimestamp();
				if (remaining <= 0)
					continue;
				try
				{
					w._task.Wait(TimeSpan.FromSeconds((double)remaining / Stopwatch.Frequency));
				}
				catch (Exception)
				{
				}
			}
			for (int i = 0; i < s_pending.Count; )
			{
				WWW w = s_pending[i];
				if (w._task.IsCompleted)
				{
					w.Publish();
					s_pending.RemoveAt(i);
				}
				else
				{
					i++;
				}
			}
		}

		internal static void ResetState()
		{
			s_pending.Clear();
		}
	}
}

// Stand-in for the Unity engine (UnityEngine): application, resources, web requests and the
// platform calls the scripts make.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public enum UserAuthorization
	{
		WebCam = 1,
		Microphone = 2
	}

	public static class Application
	{
		/// <summary>A device build.</summary>
		public static bool isEditor
		{
			get { return false; }
		}

		public static void OpenURL(string url)
		{
			Console.WriteLine("open URL: " + url);
		}

		/// <summary>The scene the host registered under that name replaces the current one at the
		/// end of the frame in which allowSceneActivation is true.</summary>
		public static AsyncOperation LoadLevelAsync(string levelName)
		{
			AsyncOperation load = new AsyncOperation();
			Engine.sceneLoad = load;
			Engine.sceneLoadName = levelName;
			return load;
		}

		public static bool HasUserAuthorization(UserAuthorization mode)
		{
			return true;
		}

		public static AsyncOperation RequestUserAuthorization(UserAuthorization mode)
		{
			return new AsyncOperation { isDone = true };
		}
	}

	public static class Resources
	{
		internal static readonly Dictionary<string, Object> cache = new Dictionary<string, Object>();

		/// <summary>A blank asset of the type, named path, when the Resources folder beside the
		/// program holds a file of that name; else null. The same asset each time.</summary>
		public static Object Load(string path, Type systemTypeInstance)
		{
			string key = systemTypeInstance.Name + ":" + path;
			Object asset;
			if (cache.TryGetValue(key, out asset))
				return asset;
			string folder = Path.Combine(AppContext.BaseDirectory, "Resources");
			if (!Directory.Exists(folder) || Directory.GetFiles(folder, path + ".*").Length == 0)
				return null;
			asset = systemTypeInstance == typeof(Texture2D) ? new Texture2D(1, 1) : (Object)Activator.CreateInstance(systemTypeInstance);
			asset.name = path;
			cache[key] = asset;
			return asset;
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			return new AsyncOperation { isDone = true };
		}
	}

	/// <summary>A real HTTP GET; error holds the failure text, null on success.</summary>
	public class WWW
	{
		static readonly HttpClient client = new HttpClient { Timeout = TimeSpan.FromSeconds(15) };
		internal static int pending;
		readonly Task<string> request;

		public WWW(string url)
		{
			System.Threading.Interlocked.Increment(ref pending);
			request = client.GetStringAsync(url);
			request.ContinueWith(t => System.Threading.Interlocked.Decrement(ref pending));
		}

		public bool isDone
		{
			get { return request.IsCompleted; }
		}

		public string error
		{
			get { return request.IsFaulted ? request.Exception.GetBaseException().Message : (request.IsCanceled ? "timed out" : null); }
		}
	}

	public static class AndroidJNI
	{
		/// <summary>There is no Java VM to attach to.</summary>
		public static int AttachCurrentThread()
		{
			return 0;
		}
	}

	public class PropertyAttribute : Attribute
	{
	}

	[AttributeUsage(AttributeTargets.Field, AllowMultiple = true)]
	public class HeaderAttribute : PropertyAttribute
	{
		public readonly string header;

		public HeaderAttribute(string header)
		{
			this.header = header;
		}
	}
}

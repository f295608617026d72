// Stand-in for the Unity engine (UnityEngine): the frame loop, messages, coroutines, scenes and
// the host's side of input. The host (the player, or a test) sets Screen and the pointer, then
// calls Engine.Frame() once per frame of Time.deltaTime.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal static readonly List<Object> objects = new List<Object>();
		internal static readonly List<GameObject> gameObjects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<Object> destroyQueue = new List<Object>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static AsyncOperation sceneLoad;
		internal static string sceneLoadName;

		/// <summary>Exceptions that scripts threw; each is logged as an error and the frame goes on.</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();

		/// <summary>The pointer the host holds: pressed or not, at a GUI point (origin top left).</summary>
		public static bool PointerDown;
		public static Vector2 PointerPosition;
		/// <summary>Scroll wheel movement for the next frame (positive zooms in).</summary>
		public static float Scroll;
		/// <summary>Text typed into the text field clicked last, taken by its next draw.</summary>
		public static string TypedText;

		/// <summary>Clears every object, scene, clock and input state.</summary>
		public static void Reset()
		{
			objects.Clear();
			gameObjects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			destroyQueue.Clear();
			scenes.Clear();
			Exceptions.Clear();
			sceneLoad = null;
			PointerDown = false;
			PointerPosition = new Vector2();
			Scroll = 0;
			TypedText = null;
			Time.Reset();
			Input.Reset();
			GUI.Reset();
			Resources.cache.Clear();
			WWW.pending = 0;
		}

		/// <summary>Registers the code that builds a scene, under the name Application.LoadLevelAsync takes.</summary>
		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Destroys the current scene's objects and builds the named scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject go in gameObjects.ToArray())
				DestroyNow(go);
			scenes[name]();
		}

		/// <summary>Web requests still running, so a host can let real time pass for them.</summary>
		public static int PendingRequests
		{
			get { return WWW.pending; }
		}

		/// <summary>Every live object of that name: game objects, components' objects and assets.</summary>
		public static List<Object> FindAll(string name)
		{
			List<Object> found = new List<Object>();
			foreach (Object o in objects)
				if (o && !(o is Component) && o.name == name)
					found.Add(o);
			return found;
		}

		internal static void Register(Object o)
		{
			objects.Add(o);
		}

		public static void Frame()
		{
			Time.Advance();
			Input.Advance();
			foreach (GameObject go in gameObjects.ToArray())
				foreach (Component c in go.components.ToArray())
				{
					if (c is AudioSource)
						((AudioSource)c).Advance();
					else if (c is Animation)
						((Animation)c).Advance();
				}
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && !b.started)
				{
					b.started = true;
					object result = Call(b, "Start");
					if (result is IEnumerator)
						StartCoroutine(b, (IEnumerator)result);
				}
			Send("Update");
			RunCoroutines(false);
			Send("LateUpdate");
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && b.GetComponent<Camera>() != null)
					Invoke(b, "OnPostRender");
			GUI.BeginFrame();
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b) && Method(b.GetType(), "OnGUI") != null)
				{
					GUI.color = Color.white;
					GUI.enabled = true;
					GUI.matrix = Matrix4x4.identity;
					Invoke(b, "OnGUI");
				}
			GUI.EndFrame();
			RunCoroutines(true);
			foreach (Object o in destroyQueue.ToArray())
				DestroyNow(o);
			destroyQueue.Clear();
			if (sceneLoad != null && sceneLoad.allowSceneActivation)
			{
				AsyncOperation load = sceneLoad;
				sceneLoad = null;
				LoadScene(sceneLoadName);
				load.isDone = true;
			}
		}

		/// <summary>OnApplicationQuit to every enabled behaviour of an active object.</summary>
		public static void Quit()
		{
			Send("OnApplicationQuit");
		}

		static bool Live(MonoBehaviour b)
		{
			return b && b.enabled && b.gameObject.activeInHierarchy;
		}

		static void Send(string message)
		{
			foreach (MonoBehaviour b in behaviours.ToArray())
				if (Live(b))
					Invoke(b, message);
		}

		/// <summary>Calls a parameterless method of that name if the object's class has one.</summary>
		internal static bool Invoke(object target, string name)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null)
				return false;
			Call(target, name);
			return true;
		}

		static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (!methods.TryGetValue((type, name), out m))
			{
				m = type.GetMethod(name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, Type.EmptyTypes, null);
				methods[(type, name)] = m;
			}
			return m;
		}

		static object Call(object target, string name)
		{
			MethodInfo m = Method(target.GetType(), name);
			if (m == null)
				return null;
			try
			{
				return m.Invoke(target, null);
			}
			catch (TargetInvocationException e)
			{
				Fail(e.InnerException);
				return null;
			}
		}

		static void Fail(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}

		internal static void QueueDestroy(Object o)
		{
			if (!destroyQueue.Contains(o))
				destroyQueue.Add(o);
		}

		static void DestroyNow(Object o)
		{
			if (o.destroyed)
				return;
			o.destroyed = true;
			objects.Remove(o);
			if (o is GameObject)
			{
				GameObject go = (GameObject)o;
				gameObjects.Remove(go);
				foreach (Transform child in go.transform)
					DestroyNow(child.gameObject);
				foreach (Component c in go.components.ToArray())
					DestroyNow(c);
			}
			else if (o is Component)
			{
				Component c = (Component)o;
				c.gameObject.components.Remove(c);
				if (c is MonoBehaviour)
					behaviours.Remove((MonoBehaviour)c);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine(owner);
			c.stack.Push(routine);
			coroutines.Add(c);
			Advance(c);
			return c;
		}

		/// <summary>Runs the coroutine to its next yield; a yielded IEnumerator runs nested.</summary>
		static void Advance(Coroutine c)
		{
			while (c.stack.Count > 0)
			{
				IEnumerator top = c.stack.Peek();
				bool more;
				try
				{
					more = top.MoveNext();
				}
				catch (Exception e)
				{
					Fail(e);
					c.stack.Clear();
					break;
				}
				if (!more)
				{
					c.stack.Pop();
					continue;
				}
				object wait = top.Current;
				if (wait is IEnumerator)
				{
					c.stack.Push((IEnumerator)wait);
					continue;
				}
				c.waitingFor = wait;
				c.yieldFrame = Time.frameCount;
				if (wait is WaitForSeconds)
					c.resumeTime = Time.time + ((WaitForSeconds)wait).seconds;
				return;
			}
			c.done = true;
			coroutines.Remove(c);
		}

		static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in coroutines.ToArray())
			{
				if (c.done)
					continue;
				if (!c.owner || !c.owner.gameObject.activeInHierarchy)
				{
					c.done = true;
					coroutines.Remove(c);
					continue;
				}
				if (Due(c, endOfFrame))
					Advance(c);
			}
		}

		static bool Due(Coroutine c, bool endOfFrame)
		{
			object wait = c.waitingFor;
			if (wait is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame || c.yieldFrame >= Time.frameCount)
				return false;
			if (wait is WaitForSeconds)
				return Time.time >= c.resumeTime - 1e-4f;
			if (wait is WWW)
				return ((WWW)wait).isDone;
			if (wait is AsyncOperation)
				return ((AsyncOperation)wait).isDone;
			return true;
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal readonly float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal readonly MonoBehaviour owner;
		internal readonly Stack<IEnumerator> stack = new Stack<IEnumerator>();
		internal object waitingFor;
		internal int yieldFrame;
		internal float resumeTime;
		internal bool done;

		internal Coroutine(MonoBehaviour owner)
		{
			this.owner = owner;
		}
	}

	public class AsyncOperation : YieldInstruction
	{
		public bool isDone { get; internal set; }
		public bool allowSceneActivation = true;
	}

	public static class Time
	{
		public static float deltaTime = 1f / 30f;
		public static float time { get; private set; }
		/// <summary>The host's frames are the only clock, so this is game time too.</summary>
		public static float realtimeSinceStartup { get { return time; } }
		public static int frameCount { get; private set; }

		internal static void Reset()
		{
			time = 0;
			frameCount = 0;
		}

		internal static void Advance()
		{
			frameCount++;
			time += deltaTime;
		}
	}

	public static class Screen
	{
		public static int width = 1024;
		public static int height = 768;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine("log: " + message);
		}

		public static void LogError(object message)
		{
			Console.WriteLine("error: " + message);
		}
	}
}

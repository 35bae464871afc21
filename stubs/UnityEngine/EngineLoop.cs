// The engine's frame loop, driven by the host and the tests: Start, Update, coroutines, end of frame, destroys.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineLoop
	{
		public const float FrameTime = 1f / 30f;

		internal static List<GameObject> s_listGameObject = new List<GameObject>();
		// Those the frame still visits: not started yet, or with an Update.
		internal static List<Behaviour> s_listBehaviour = new List<Behaviour>();
		internal static List<Coroutine> s_listCoroutine = new List<Coroutine>();
		internal static List<Object> s_listDestroy = new List<Object>();
		internal static int s_iFrame;
		internal static double s_dTime;
		internal static bool s_bEndOfFrame;
		internal static bool s_bCompact;

		static Dictionary<(Type, string, int), MethodInfo> s_dicMessage = new Dictionary<(Type, string, int), MethodInfo>();

		// One frame of FrameTime seconds.
		public static void Step()
		{
			++s_iFrame;
			s_dTime += FrameTime;
			// Each step advances game time by exactly FrameTime, and realtimeSinceStartup follows
			// that same clock. In Unity, by contrast, realtimeSinceStartup counts real seconds and
			// deltaTime is the measured frame time.
			Time.deltaTime = FrameTime;
			Time.time = (float)s_dTime;
			Time.realtimeSinceStartup = (float)s_dTime;

			int iCount = s_listBehaviour.Count;
			for (int i = 0; i < iCount; ++i)
			{
				Behaviour behaviour = s_listBehaviour[i];
				if (!behaviour.m_bStarted && behaviour.m_bAwoken && IsRunning(behaviour))
				{
					behaviour.m_bStarted = true;
					s_bCompact = true;
					// A Start that returns IEnumerator is only called here, so its body never
					// runs; Unity runs such a Start as a coroutine.
					Send(behaviour, "Start");
				}
			}
			CallUpdates(iCount);
			ResumeCoroutines(false);
			s_bEndOfFrame = true;
			ResumeCoroutines(true);
			s_bEndOfFrame = false;

			while (s_listDestroy.Count > 0)
			{
				Object[] arrDestroy = s_listDestroy.ToArray();
				s_listDestroy.Clear();
				foreach (Object obj in arrDestroy)
					obj.DestroyNow();
				s_bCompact = true;
			}
			if (s_bCompact)
			{
				s_bCompact = false;
				s_listGameObject.RemoveAll(go => go.m_bDestroyed);
				s_listBehaviour.RemoveAll(behaviour => behaviour.m_bDestroyed || behaviour.m_bStarted && behaviour.m_actUpdate == null);
			}
			s_listCoroutine.RemoveAll(coroutine => coroutine.m_bDone);

			if (SceneManagement.SceneManager.s_bLoad)
			{
				SceneManagement.SceneManager.s_bLoad = false;
				SceneManagement.SceneManager.Loader();
			}
		}

		public static void Run(float seconds)
		{
			int iFrames = (int)Math.Round(seconds / FrameTime);
			for (int i = 0; i < iFrames; ++i)
				Step();
		}

		// Drops every object without messages and starts the clock again, for a fresh start in the same process.
		public static void Reset()
		{
			foreach (GameObject go in s_listGameObject)
			{
				go.m_bDestroyed = true;
				foreach (Component component in go.m_listComponent)
					component.m_bDestroyed = true;
			}
			foreach (Coroutine coroutine in s_listCoroutine)
				coroutine.m_bDone = true;
			s_listGameObject.Clear();
			s_listBehaviour.Clear();
			s_listCoroutine.Clear();
			s_listDestroy.Clear();
			s_iFrame = 0;
			s_dTime = 0;
			s_bEndOfFrame = false;
			s_bCompact = false;
			SceneManagement.SceneManager.s_bLoad = false;
			Time.deltaTime = 0f;
			Time.time = 0f;
			Time.realtimeSinceStartup = 0f;
		}

		public static void Quit()
		{
			// Only OnApplicationPause(true) is sent here. OnApplicationQuit, which Unity sends to
			// scripts when the application quits, is never sent.
			SendAll("OnApplicationPause", true);
			PlayerPrefs.Save();
		}

		static void SendAll(string _strName, object _value)
		{
			foreach (GameObject go in s_listGameObject.ToArray())
			{
				foreach (Component component in go.m_listComponent.ToArray())
				{
					MonoBehaviour behaviour = component as MonoBehaviour;
					if (behaviour != null && behaviour.m_bAwoken)
						Send(behaviour, _strName, _value);
				}
			}
		}

		static bool IsRunning(Behaviour _behaviour)
		{
			return !_behaviour.m_bDestroyed && _behaviour.m_bEnabled && _behaviour.gameObject.activeInHierarchy;
		}

		static void CallUpdates(int _iCount)
		{
			for (int i = 0; i < _iCount; ++i)
			{
				Behaviour behaviour = s_listBehaviour[i];
				if (behaviour.m_actUpdate == null || !behaviour.m_bStarted || !IsRunning(behaviour))
					continue;
				try
				{
					behaviour.m_actUpdate();
				}
				catch (Exception e)
				{
					Debug.LogException(e);
				}
			}
		}

		static void ResumeCoroutines(bool _bEndOfFrame)
		{
			int iCount = s_listCoroutine.Count;
			for (int i = 0; i < iCount; ++i)
			{
				Coroutine coroutine = s_listCoroutine[i];
				if (coroutine.m_bDone || coroutine.m_iResumeFrame > s_iFrame)
					continue;
				bool bResume = _bEndOfFrame ? coroutine.m_eWait == Coroutine.EWait.EndOfFrame
					: coroutine.m_eWait == Coroutine.EWait.NextFrame || coroutine.m_eWait == Coroutine.EWait.Seconds && s_dTime + 1e-6 >= coroutine.m_dResumeTime;
				if (bResume)
					coroutine.Resume();
			}
		}

		// The message declared nearest to the object's own class, private or not; a method with _iArgs parameters first, else one with none.
		internal static MethodInfo FindMessage(Type _type, string _strName, int _iArgs)
		{
			MethodInfo found;
			if (s_dicMessage.TryGetValue((_type, _strName, _iArgs), out found))
				return found;
			for (Type type = _type; type != null && type != typeof(Object) && found == null; type = type.BaseType)
			{
				foreach (MethodInfo method in type.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (method.Name != _strName || method.IsGenericMethodDefinition)
						continue;
					int iParams = method.GetParameters().Length;
					if (iParams == _iArgs)
					{
						found = method;
						break;
					}
					if (iParams == 0)
						found = method;
				}
			}
			s_dicMessage[(_type, _strName, _iArgs)] = found;
			return found;
		}

		internal static Action Bind(Behaviour _behaviour, string _strName)
		{
			MethodInfo method = FindMessage(_behaviour.GetType(), _strName, 0);
			return method == null || method.GetParameters().Length > 0 || method.ReturnType != typeof(void) ? null : (Action)Delegate.CreateDelegate(typeof(Action), _behaviour, method);
		}

		internal static void Send(Behaviour _behaviour, string _strName) { Send(_behaviour, _strName, null); }

		internal static void Send(Behaviour _behaviour, string _strName, object _value)
		{
			MethodInfo method = FindMessage(_behaviour.GetType(), _strName, _value == null ? 0 : 1);
			if (method != null)
				Invoke(_behaviour, method, _value);
		}

		// As in Unity, an exception in a message is logged and the frame goes on.
		static void Invoke(Behaviour _behaviour, MethodInfo _method, object _value)
		{
			try
			{
				_method.Invoke(_behaviour, _method.GetParameters().Length == 0 ? null : new object[] { _value });
			}
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
			}
		}
	}
}

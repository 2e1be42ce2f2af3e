// Stand-in for the Unity player loop: the frame step that the example and the tests call.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public static class EngineLoop
	{
		/// <summary>Length of one frame in game time.</summary>
		public const float FRAME = 1.0f / 30.0f;

		internal static List<MonoBehaviour> sBehaviours = new List<MonoBehaviour>();
		private static List<Object> sDestroyQueue = new List<Object>();
		private static bool sBackKey;

		/// <summary>Holds the device back key down for the next frame.</summary>
		public static void PressBack()
		{
			sBackKey = true;
		}

		/// <summary>Runs frames for that many seconds of unscaled time.</summary>
		public static void Run(float seconds)
		{
			for (float t = 0.0f; t < seconds - 0.0001f; t += FRAME)
			{
				Step();
			}
		}

		/// <summary>One frame: Start, Update, coroutines, then the end of frame with its destroys.</summary>
		public static void Step()
		{
			Input.sBackKeyDown = sBackKey;
			sBackKey = false;
			Time.deltaTime = FRAME * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;

			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (IsLive(mb) && !mb.mStarted)
				{
					mb.mStarted = true;
					mb.Call("Start");
				}
			}
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (IsLive(mb) && mb.mStarted)
				{
					mb.Call("Update");
				}
			}
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (!mb.mDestroyed && mb.gameObject.activeInHierarchy)
				{
					foreach (Coroutine co in mb.mCoroutines.ToArray())
					{
						if (!(co.mWait is WaitForEndOfFrame))
						{
							Advance(co);
						}
					}
				}
			}
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				foreach (Coroutine co in mb.mCoroutines.ToArray())
				{
					if (co.mWait is WaitForEndOfFrame)
					{
						co.mWait = null;
						Advance(co);
					}
				}
				mb.mCoroutines.RemoveAll(co => co.mDone);
			}
			GUI.Drawn.Clear();
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (IsLive(mb) && mb.mStarted)
				{
					mb.Call("OnGUI");
				}
			}
			FlushDestroyed();
			Input.sBackKeyDown = false;
		}

		/// <summary>The app ends: every live behaviour gets OnApplicationQuit.</summary>
		public static void Quit()
		{
			foreach (MonoBehaviour mb in sBehaviours.ToArray())
			{
				if (!mb.mDestroyed)
				{
					mb.Call("OnApplicationQuit");
				}
			}
		}

		/// <summary>The app ends and a new scene starts: every object is destroyed and the game time cleared.</summary>
		public static void Reset()
		{
			Quit();
			foreach (GameObject go in GameObject.sAll.ToArray())
			{
				if (go.transform.parent == null)
				{
					QueueDestroy(go);
				}
			}
			FlushDestroyed();
			Time.time = 0.0f;
			Time.timeScale = 1.0f;
			Application.QuitRequested = false;
			sBackKey = false;
		}

		private static bool IsLive(MonoBehaviour mb)
		{
			return !mb.mDestroyed && mb.enabled && mb.gameObject.activeInHierarchy;
		}

		/// <summary>Resumes a coroutine unless what it yielded is still waiting.</summary>
		internal static void Advance(Coroutine co)
		{
			if (co.mDone || (co.mWait is WaitForSeconds w && Time.time < w.mUntil) || (co.mWait is Coroutine inner && !inner.mDone))
			{
				return;
			}
			co.mWait = null;
			while (co.mStack.Count > 0)
			{
				IEnumerator top = co.mStack.Peek();
				if (!top.MoveNext())
				{
					co.mStack.Pop();
					continue;
				}
				object current = top.Current;
				if (current is IEnumerator nested)
				{
					co.mStack.Push(nested);
					continue;
				}
				if (current is WaitForSeconds wait)
				{
					wait.mUntil = Time.time + wait.mSeconds;
				}
				co.mWait = current;
				return;
			}
			co.mDone = true;
		}

		internal static void QueueDestroy(Object obj)
		{
			if (!sDestroyQueue.Contains(obj))
			{
				sDestroyQueue.Add(obj);
			}
		}

		private static void FlushDestroyed()
		{
			while (sDestroyQueue.Count > 0)
			{
				Object obj = sDestroyQueue[0];
				sDestroyQueue.RemoveAt(0);
				DestroyNow(obj);
			}
		}

		private static void DestroyNow(Object obj)
		{
			if (obj.mDestroyed)
			{
				return;
			}
			if (obj is GameObject go)
			{
				for (int i = go.transform.childCount - 1; i >= 0; i--)
				{
					DestroyNow(go.transform.GetChild(i).gameObject);
				}
				foreach (Component c in go.mComponents.ToArray())
				{
					DestroyComponent(c);
				}
				go.mDestroyed = true;
				go.transform.parent = null;
				GameObject.sAll.Remove(go);
			}
			else if (obj is Component c)
			{
				DestroyComponent(c);
				c.gameObject.mComponents.Remove(c);
			}
		}

		private static void DestroyComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				mb.StopAllCoroutines();
				mb.Call("OnDestroy");
				sBehaviours.Remove(mb);
			}
			c.mDestroyed = true;
		}
	}
}

// Stand-in for UnityEngine.MonoBehaviour: a script component; runs coroutines.
using System.Collections;

namespace UnityEngine
{
	public class MonoBehaviour : Behaviour
	{
		public Coroutine StartCoroutine(IEnumerator routine)
		{
			if (!gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + name + "' is inactive!");
				return null;
			}
			return Coroutine.Run(this, routine);
		}

		public void StopCoroutine(IEnumerator routine)
		{
			foreach (Coroutine coroutine in EngineLoop.s_listCoroutine)
			{
				if (coroutine.m_Owner == this && coroutine.m_Routine == routine)
					coroutine.m_bDone = true;
			}
		}

		public void StopAllCoroutines()
		{
			foreach (Coroutine coroutine in EngineLoop.s_listCoroutine)
			{
				if (coroutine.m_Owner == this)
					coroutine.m_bDone = true;
			}
		}
	}
}

// Stand-in for UnityEngine.Coroutine: a routine that EngineLoop resumes by what it last yielded.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public sealed class Coroutine : YieldInstruction
	{
		internal enum EWait { None, NextFrame, Seconds, EndOfFrame, Coroutine }

		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal bool m_bDone;
		internal EWait m_eWait;
		internal int m_iResumeFrame;
		internal double m_dResumeTime;
		List<Coroutine> m_listWaiter;

		Coroutine(MonoBehaviour _owner, IEnumerator _routine)
		{
			m_Owner = _owner;
			m_Routine = _routine;
		}

		// Runs the first step at once, as StartCoroutine does.
		internal static Coroutine Run(MonoBehaviour _owner, IEnumerator _routine)
		{
			Coroutine coroutine = new Coroutine(_owner, _routine);
			EngineLoop.s_listCoroutine.Add(coroutine);
			coroutine.Resume();
			return coroutine;
		}

		internal void Resume()
		{
			m_eWait = EWait.None;
			while (!m_bDone)
			{
				bool bMore;
				try
				{
					bMore = m_Routine.MoveNext();
				}
				catch (Exception e)
				{
					m_bDone = true;
					Debug.LogException(e);
					return;
				}
				if (m_bDone)
					return;
				if (!bMore)
				{
					Finish();
					return;
				}

				object current = m_Routine.Current;
				Coroutine wait = current is IEnumerator ? Run(m_Owner, (IEnumerator)current) : current as Coroutine;
				if (wait != null)
				{
					if (wait.m_bDone)
						continue;
					if (wait.m_listWaiter == null)
						wait.m_listWaiter = new List<Coroutine>();
					wait.m_listWaiter.Add(this);
					m_eWait = EWait.Coroutine;
					return;
				}

				m_iResumeFrame = EngineLoop.s_iFrame + 1;
				if (current is WaitForSeconds)
				{
					m_eWait = EWait.Seconds;
					m_dResumeTime = EngineLoop.s_dTime + ((WaitForSeconds)current).m_fSeconds;
				}
				else if (current is WaitForEndOfFrame)
				{
					m_eWait = EWait.EndOfFrame;
					if (!EngineLoop.s_bEndOfFrame)
						m_iResumeFrame = EngineLoop.s_iFrame;
				}
				else
					m_eWait = EWait.NextFrame;
				return;
			}
		}

		void Finish()
		{
			m_bDone = true;
			if (m_listWaiter == null)
				return;
			foreach (Coroutine waiter in m_listWaiter)
			{
				if (!waiter.m_bDone && waiter.m_eWait == EWait.Coroutine)
					waiter.Resume();
			}
		}
	}
}

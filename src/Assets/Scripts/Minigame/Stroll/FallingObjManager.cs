/*
 * Spawns falling items at rising speeds and pools them together with the score popups. StartGame
 * sets the Start step and runs two coroutines. Play spawns one item for the current step and waits
 * that step's interval, while StepCheck adds frame time and advances GameStep every 20 s, from
 * Step_1 up to Step_10, raising the mouse speed at some steps. Both loops stop once GameStep is
 * End, set by EndGame, or None. Items and effects are reused when inactive and are instantiated
 * under this object otherwise.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FallingObjManager : MonoBehaviour
{
    /// <summary>
    /// Start passes straight to Step_1 without spawning; Step_10 has no transition, so it lasts
    /// until End.
    /// </summary>
    enum Step
    {
        None,
        Start,
        Step_1,
        Step_2,
        Step_3,
        Step_4,
        Step_5,
        Step_6,
        Step_7,
        Step_8,
        Step_9,
        Step_10,
        End,
    }

    Step GameStep;

	[SerializeField]
	private FallingObj ObjFallingPrefab;
	[SerializeField]
	private ScoreEffect effectPrefab;

	/// <summary>
	/// Seconds spent in the current step; StepChange resets it to 0 each time it advances the step.
	/// </summary>
	float fCurTime = 0f;

	/// <summary>
	/// Edges of the spawn row in local units; Init can recompute them from the screen size.
	/// </summary>
	float MinX = -300f;
	float MaxX = 300f;
	float SlotWidth = 60f;

	/// <summary>
	/// Reused for every spawn: only x changes, FallingObj.Init replaces y, and z stays 0.
	/// </summary>
	Vector3 SlotPos = new Vector3();

	private List<FallingObj> ObjPool = new List<FallingObj>();

	private List<ScoreEffect> listEffect = new List<ScoreEffect>();

	/// <summary>
	/// Cached yields are reused on every spawn instead of being allocated each time.
	/// </summary>
	WaitForSeconds WaitOneSec = new WaitForSeconds(1f);
	WaitForSeconds WaitHalfSec = new WaitForSeconds(0.5f);
	WaitForSeconds WaitQuarterSec = new WaitForSeconds(0.25f);
	WaitForSeconds WaitOneSixthSec = new WaitForSeconds(0.17f);
	WaitForSeconds WaitOneEighththSec = new WaitForSeconds(0.125f);
	WaitForSeconds WaitOneTenthSec = new WaitForSeconds(0.1f);

	/// <summary>
	/// Returns the first inactive pooled item, otherwise instantiates the prefab as a child and
	/// adds it, so the pool grows to the peak number of items alive at once.
	/// </summary>
	private FallingObj FindObj()
    {
		for(int i=0; i<ObjPool.Count; i++)
        {
			if (false == ObjPool[i].Active)
				return ObjPool[i];
        }
		GameObject _Child = NGUITools.AddChild(gameObject, ObjFallingPrefab.gameObject);
		if (null != _Child)
		{
			FallingObj newObj = _Child.GetComponent<FallingObj>();
			ObjPool.Add(newObj);
			return newObj;
		}
		return null;
	}

	/// <summary>
	/// Deactivates the items but keeps them in the pool.
	/// </summary>
	public void ClearAllFallingObj()
    {
		for (int i=0; i<ObjPool.Count; i++)
        {
			if(true == ObjPool[i].Active)
            {
				ObjPool[i].Clear();
            }
        }
    }

	public void CreateStringEffect(string _strContents, Vector3 _vWorldPos, bool _Good)
	{
		// Always returns an instance, either pooled or newly created.
		ScoreEffect newEffect = FindStringEffect();

		newEffect.Init(_strContents, _vWorldPos, _Good);
	}

	ScoreEffect FindStringEffect()
    {
		for (int i = 0; i < listEffect.Count; i++)
		{
			if (false == listEffect[i].Active)
				return listEffect[i];
		}

		ScoreEffect newEffect = GameObject.Instantiate<ScoreEffect>(effectPrefab);
		// Assigning the parent keeps the world scale, so the local scale is reset to one
		// afterwards.
		newEffect.transform.parent = transform;
		newEffect.transform.localScale = Vector3.one;
		listEffect.Add(newEffect);

		return newEffect;
	}

	private void Init()
    {
		// Scales the screen to a 1280-high reference. For example, a 720x1280 screen gives ratio
		// 1, half width 0.41665*720 ≈ 300 and slot width ≈ 60, the same as the defaults.
		float fRatio = 1280f / Screen.height;
		float fAdjustRatio = fRatio * Screen.width;
		float fHalfSize = 0.416650f * fAdjustRatio;
		MinX = -fHalfSize;
		MaxX = fHalfSize;
		SlotWidth = fHalfSize * 0.2f;  // 총 10열

	}
	public void StartGame()
    {
		GameStep = Step.Start;

		// Reset so that Step_1 lasts a full 20 s.
		fCurTime = 0f;

		StartCoroutine(Play());

		StartCoroutine(StepCheck());
	}

	public void EndGame()
    {
		// The coroutines exit at their next loop check; Play may first finish a wait that is
		// already pending.
		GameStep = Step.End;
	}

	IEnumerator StepCheck()
    {
		while(Step.None != GameStep && Step.End != GameStep)
        {
			StepChange();

			yield return null;
        }
    }

	IEnumerator Play()
    {
		while (Step.None != GameStep && Step.End != GameStep)
        {
			switch (GameStep)
            {
				// Yielding a nested IEnumerator runs it to completion in Unity, so each pass
				// spawns once, waits the step's interval and then one more frame.
				case Step.Start: yield return StepStart(); break;
				case Step.Step_1: yield return Step_1(); break;
				case Step.Step_2: yield return Step_2(); break;
				case Step.Step_3: yield return Step_3(); break;
				case Step.Step_4: yield return Step_4(); break;
				case Step.Step_5: yield return Step_5(); break;
				case Step.Step_6: yield return Step_6(); break;
				case Step.Step_7: yield return Step_7(); break;
				case Step.Step_8: yield return Step_8(); break;
				case Step.Step_9: yield return Step_9(); break;
				case Step.Step_10: yield return Step_10(); break;
			}

			yield return null;
        }
    }

	IEnumerator StepStart()
    {
		GameStep = Step.Step_1;

		yield return null;
    }
	IEnumerator Step_1()
    {
		// At 200 units/s an item takes 6 s to fall from 1200 to 0.
		MakeFallingObj(200f);

		yield return WaitOneSec;
    }
	IEnumerator Step_2()
    {
		MakeFallingObj(300f);
		yield return WaitHalfSec;
    }
	IEnumerator Step_3()
    {
		MakeFallingObj(400f);
		yield return WaitHalfSec;
    }
	IEnumerator Step_4()
    {
		MakeFallingObj(500f);
		yield return WaitQuarterSec;
    }
	IEnumerator Step_5()
    {
		MakeFallingObj(600f);
		yield return WaitOneSixthSec;
    }
	IEnumerator Step_6()
    {
		MakeFallingObj(700f);
		yield return WaitOneSixthSec;
    }
	IEnumerator Step_7()
    {
		MakeFallingObj(800f);
		yield return WaitOneEighththSec;
    }
	IEnumerator Step_8()
    {
		MakeFallingObj(900f);
		yield return WaitOneEighththSec;
    }
	IEnumerator Step_9()
    {
		MakeFallingObj(1000f);
		yield return WaitOneTenthSec;
    }
	IEnumerator Step_10()
    {
		MakeFallingObj(1100f);
		yield return WaitOneTenthSec;
    }

	void MakeFallingObj(float fFallingSpeed)
    {
		FallingObj newObj = FindObj();
		if(null != newObj)
        {
			int iRand = UnityEngine.Random.Range(0, 10);

			// Column 0..9. With the defaults, x runs from -300 to -300+60*9 = 240, so MaxX itself
			// is never used as a spawn x.
			SlotPos.x = MinX + (SlotWidth * iRand);
			newObj.Init(SlotPos, fFallingSpeed);
		}
    }

	void StepChange()
    {
		fCurTime += Time.deltaTime;
		// Every 20 s. Reaching Step_10 takes nine transitions, 180 s; Step_10 and the remaining
		// states have no case here.
		if(20f < fCurTime)
        {
			fCurTime = 0f;
			switch(GameStep)
            {
				case Step.Step_1:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_2;
                    }
					break;
				case Step.Step_2:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_3;
					}
                    break;
				case Step.Step_3:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_4;
					}
					break;
				case Step.Step_4:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_5;
						// The mouse speed rises to 200 at step 5, 250 at step 7 and 300 at step 9.
						MonoSingleton<StrollManager>.instance.ChangeMouseSpeed(200);
					}
					break;

				case Step.Step_5:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_6;
					}
					break;
				case Step.Step_6:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_7;
						MonoSingleton<StrollManager>.instance.ChangeMouseSpeed(250);
					}
					break;
				case Step.Step_7:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_8;
					}
					break;
				case Step.Step_8:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_9;
						MonoSingleton<StrollManager>.instance.ChangeMouseSpeed(300);
					}
					break;
				case Step.Step_9:
					{
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.roulette_cat_appear);
						GameStep = Step.Step_10;
					}
					break;
			}
        }
    }

}

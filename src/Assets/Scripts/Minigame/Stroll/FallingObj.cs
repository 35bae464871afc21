/*
 * Runs one pooled falling item for the Stroll minigame. Init places it at the top with a given
 * speed, picks one of two kinds at random and starts a per-frame coroutine that dispatches on
 * eState. Falling moves the item down to y 0, where Eating waits for the StrollManager mouse to
 * touch it, and Disappear waits 0.2 s and then calls Clear. Taps and mouse contact report scores,
 * or the game end, to StrollManager. Clear sets State.None, which ends the coroutine loop and
 * frees the object for reuse by the pool.
 */
using UnityEngine;
using System.Collections;


public class FallingObj : MonoBehaviour
{
	enum State
	{
		None,
		Falling,
		Eating,
		Disappear,
	}

	[SerializeField]
	private UISprite ImgObj;
	[SerializeField]
	private TweenScale DisappearTween;
	private State eState;

	private bool isBomb;
	private float fDisappearTime;
	private float fSpeed = 200f;

	public bool Active
    {
		// False only in State.None, which is how the manager's pool finds free objects.
		get { return State.None != eState; }
    }
	
	public void Init(Vector3 _vStartPos, float _fSpeed)
    {
		fSpeed = _fSpeed;

		// Start height is always 1200, so only the caller's x and z are used.
		_vStartPos.y = 1200f;

		transform.localPosition = _vStartPos;
		transform.localScale = Vector3.one;

		// Range(int,int) excludes its max, so it gives 0..9, and values 0..5 pick the cat kind: a
		// 60% chance.
		isBomb = 6 > UnityEngine.Random.Range(0, 10);

		if (isBomb)
        {
			// Gives 1, 2 or 3.
			string spriteName = string.Format("Game_Cat{0}", UnityEngine.Random.Range(1, 4));
			ImgObj.spriteName = spriteName;
			ImgObj.MakePixelPerfect();
		}
        else
        {
			string spriteName = string.Format("FoodFarm_{0}", UnityEngine.Random.Range(0, 12));
			ImgObj.spriteName = spriteName;
			ImgObj.MakePixelPerfect();
		}

		gameObject.SetActive(true);

		eState = State.Falling;

		// A new coroutine is started per Init; the previous one ended when Clear deactivated the
		// object.
		StartCoroutine(Update_State());
    }

	void OnPress(bool _bPressed)
    {
		if (true == _bPressed)
        {
			if(Active)
			{
				// Items in Disappear ignore taps, so one item cannot score twice.
				if(State.Falling == eState || State.Eating == eState)
				{
					if (true == isBomb)
                    {
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_harvest);
						MonoSingleton<StrollManager>.instance.AddScore(1, this.transform.position, true);
						StartDisappear();
					}
					else
                    {
						MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.poo);
						// AddScore resets the combo because this amount is not positive.
						MonoSingleton<StrollManager>.instance.AddScore(-10, this.transform.position, true);
						StartDisappear();
					}
				}
            }
        }
    }

	IEnumerator Update_State()
    {
		while (Active)
        {
			switch (eState)
			{
				case State.Falling: Update_Falling();  break;
				case State.Eating: Update_Eating(); break;
				case State.Disappear: Update_Disappear(); break;
			}
			yield return null;
		}
    }

	void StartDisappear()
    {
		fDisappearTime = 0.0f;

		DisappearTween.ResetToBeginning();
		DisappearTween.PlayForward();
		eState = State.Disappear;
	}

	void Update_Falling()
    {
		Vector3 vNewPos = transform.localPosition;
		// For example, at speed 500 the item falls from 1200 to 0 in 2.4 s.
		vNewPos.y -= Time.deltaTime * fSpeed;

		if (0f > vNewPos.y)
        {
			vNewPos.y = 0f;
			eState = State.Eating;
		}

		transform.localPosition = vNewPos;
	}
	void Update_Eating()
    {
		if(MonoSingleton<StrollManager>.instance.IsMouseColliding(transform.localPosition))
        {
			if(true == isBomb)
            {
				// GameEnd returns early once the manager is in Wait, so later contacts do nothing
				// there.
				MonoSingleton<StrollManager>.instance.GameEnd();
				StartDisappear();
			}
            else
            {
				MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.mouse_bitten);
				// No combo flag, so the combo count is left as it is.
				MonoSingleton<StrollManager>.instance.AddScore(1, this.transform.position);
				StartDisappear();
			}
        }
    }
	void Update_Disappear()
    {
		fDisappearTime += Time.deltaTime;

		// Measured in frame time, independent of the tween's own duration.
		if(fDisappearTime > 0.2f)
        {
			Clear();
        }
    }

	public void Clear()
    {
		eState = State.None;

		gameObject.SetActive(false);
    }

}

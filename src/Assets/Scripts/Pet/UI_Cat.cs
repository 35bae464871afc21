/*
 * Drives a cat that slides in from EndPos to StartPos, is pushed back toward EndPos by rapid
 * clicks, then slides out and destroys itself. Update runs the state Start, then Do, then End.
 * While the cat is present, it applies the mouse debuff and fear unless debuffs are off.
 */
using UnityEngine;

public class UI_Cat : MonoBehaviour {
	[SerializeField] Vector3 StartPos;
	[SerializeField] Vector3 EndPos;
	Vector3 DirictionVector;
	float Power;

	[SerializeField] GameObject CatObj;

	float WAIT_TIME = 0.5f;
	float RECOVERY_TIME = 2f;
	float POWER_CAL_VALUE = 30;
	int MAX_CLICK = 15;

	bool bClick = false;
	int iClick = 0;
	float fCurTime = 0;

	float fCurPower = 0;
	float fRemainPower = 0;
	EObjectState eCatState = EObjectState.Start;

	void Start () {
		DirictionVector = EndPos - StartPos;
		Power = DirictionVector.magnitude;
		DirictionVector.Normalize ();

		if(false == MonoSingleton<GameManager>.instance.NoDebuff) {
			MonoSingleton<MouseManager>.instance.SetDebuff(true);
			MonoSingleton<MouseManager>.instance.TryMouseFear(true);
			MonoSingleton<SoundManager>.instance.SoundCat(false);
		}
	}

	void OnClick () {
		if (EObjectState.Do != eCatState)
			return;

		if (false == bClick && 0 < fCurPower) {
			// The first click of a new burst resumes the count from the remaining push. For
			// example, a power of 75 gives 2, the increment makes it 3, and the power becomes 90.
			iClick = (int)(fCurPower / POWER_CAL_VALUE);
		}
		
		iClick ++;
		bClick = true;
		// Each click resets the timer, so a burst continues only while clicks come within
		// WAIT_TIME (0.5 s) of each other.
		fCurTime = 0f;
	}

	void Update () {
		switch (eCatState) {
		case EObjectState.Start:
			Update_Start ();
			break;
		case EObjectState.Do:
			Update_Do ();
			break;
		case EObjectState.End:
			Update_Finish ();
			break;
		}
	}

	void Update_Start () {
		if (1 < fCurTime) {
			CatObj.transform.localPosition = StartPos;
			eCatState = EObjectState.Do;
			fCurTime = 0f;
			return;
		}

		fCurTime += Time.deltaTime;
		// At fCurTime 1 the position reaches StartPos, and the next frame snaps it exactly there.
		Vector3 vPos = EndPos + (-DirictionVector) * (Power * fCurTime);
		CatObj.transform.localPosition = vPos;
	}

	void Update_Finish () {
		fCurTime += Time.deltaTime;
		// fRemainPower is Power minus fCurPower, so at fCurTime 1 the cat is Power away from
		// StartPos, which is EndPos.
		Vector3 vPos = StartPos + DirictionVector * (fCurPower + fRemainPower * fCurTime);
		CatObj.transform.localPosition = vPos;
		if(1 < fCurTime) {
			End();
		}
	}

	void End () {
		MonoSingleton<SoundManager> .instance.SoundCat (true);
		Destroy (gameObject);
	}

	void Update_Do () {
		// 예외처리
		if(MonoSingleton<GameManager>.instance.NoDebuff) {
			fRemainPower = Power - fCurPower;
			eCatState = EObjectState.End;
			MonoSingleton<MouseManager>.instance.TryMouseJump (EBuffType.None);
			MonoSingleton<UIManager>.instance.TryFeverTime();
			return;
		}

		// 더블 터치 했을 때~
		if (true == bClick) {
			fCurTime += Time.deltaTime;

			if (WAIT_TIME < fCurTime) {
				// 터치 유지를 실패 했으므로 원상 복귀.
				fCurTime = 0;
				iClick = 0;
				bClick = false;
				return;
			}

			fCurPower = iClick * POWER_CAL_VALUE;
			Vector3 vPos = StartPos + DirictionVector * fCurPower;

			CatObj.transform.localPosition = vPos;

			// 클리어 하면 불림 상황 -> 클리어 상황으로.
			if (MAX_CLICK < iClick) {
				fRemainPower = Power - fCurPower;
				eCatState = EObjectState.End;
				MonoSingleton<MouseManager>.instance.TryMouseFear (false);
				MonoSingleton<MouseManager> .instance.TryMouseJump (EBuffType.None);
				MonoSingleton<UIManager>.instance.TryFeverTime();
			}

		} else if (0 < fCurPower) {
			// 쓰다듬기 중이 아닐 떄.
			fCurTime += Time.deltaTime;

			// 차감 되는 파워.
			fCurPower -= fCurPower * (fCurTime / RECOVERY_TIME);

			if (0 < fCurPower) {
				Vector3 vPos = StartPos + DirictionVector * fCurPower;
				CatObj.transform.localPosition = vPos;
			} else {
				// 파워가 0일 때.
				fCurPower = 0;
				fCurTime = 0;
				CatObj.transform.localPosition = StartPos;
			}
		}
	}
}

/*
 * Singleton that runs the Stroll minigame. OnEnable resets it through Init, and GameStart switches
 * to Play and starts the mouse, the spawner and the HUD. Falling items report through AddScore and
 * IsMouseColliding. GameEnd stops spawning and the mouse, and after 3 s the items are cleared and
 * the results are shown. Score and combo change only in the Play state.
 */
using UnityEngine;
using System.Collections;

public class StrollManager : MonoSingleton<StrollManager>
{
	enum GameState
    {
		Wait,
		Play,
    }
	GameState eState;

	[SerializeField]
	private Mouse_Stroll Mouse_Main;
	[SerializeField]
	private FallingObjManager ObjManager;
	[SerializeField]
	private StrollInfo Info;

	int iScore = 0;
	int iCombo = 0;


	public void Init()
    {
		eState = GameState.Wait;

		Mouse_Main.Init();
		Info.Init();
		iScore = 0;
		iCombo = 0;
    }

	public bool IsMouseColliding(Vector3 _ObjPos)
    {
		return Mouse_Main.IsColliding(_ObjPos);
	}
	
	

	public void GameStart()
    {
		eState = GameState.Play;
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
		Mouse_Main.StartMiniGame();
		ObjManager.StartGame();
		Info.Play();
	}

	public void GameEnd()
    {
		// Only the first GameEnd call while playing takes effect.
		if (eState == GameState.Wait)
			return;

		eState = GameState.Wait;
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.spank_cat);
		ObjManager.EndGame();
		Mouse_Main.EndMiniGame();

		StartCoroutine(PostGameEnd());
    }

	IEnumerator PostGameEnd()
    {
		// AddScore is ignored during this delay because the state is already Wait.
		yield return new WaitForSeconds(3f);

		PrepareRestart();
	}

	void PrepareRestart()
    {
		ObjManager.ClearAllFallingObj();
		Mouse_Main.PrepareRestart();

		Info.End(iScore, iCombo);
		iScore = 0;
		iCombo = 0;
	}

	void OnEnable()
    {
		Init();
	}

	public void AddScore(int _ulAdd, Vector3 _vWorldEffectPos, bool _AddCombo = false)
    {
		if (eState == GameState.Wait)
			return;

		iScore += _ulAdd;
		// The score floors at 0: for example, 5 plus -10 gives 0.
		iScore = 0 < iScore ? iScore : 0;

		// Only positive amounts get a "+", so the popups read "+1" or "-10".
		ObjManager.CreateStringEffect(string.Format("{0}{1}",0 < _ulAdd ? "+" : string.Empty, _ulAdd), _vWorldEffectPos, 0 < _ulAdd);

		Info.Update_PlayScore(iScore);

		if(true == _AddCombo)
        {
			// A positive amount raises the combo, anything else resets it to 0.
			iCombo = 0 < _ulAdd ? ++iCombo : 0;
			Info.Update_PlayCombo(iCombo);
        }
    }

	public void ChangeMouseSpeed(float fSpeed)
    {
		Mouse_Main.ChangeWalkSpeed(fSpeed);
    }

	public void BtnEvent_ShowLeaderboard()
    {
		MonoSingleton<GameManager>.instance.Btn_Game_Leaderboard();
	}
}

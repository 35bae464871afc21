/*
 * Switches the Stroll HUD between its best-score, result and in-play panels and keeps the best
 * total. Init shows only the best panel, loaded from LocalDataManager. Play shows the live panel
 * with zeroed score and combo. End shows the best and result panels and totals score plus combo; a
 * higher total is saved, gets the effect object, is reported to the leaderboard and plays a sound.
 * The play button starts the game through StrollManager.
 */
using UnityEngine;


public class StrollInfo : MonoBehaviour
{
    public GameObject BastObj;
    public GameObject BastEffectObj;
    public GameObject CurrentObj;
    public GameObject PlayObj;
    public GameObject PlayComboObj;

    public UILabel BastScore;
    public UILabel CurrentScore;
    public UILabel CurrentCombo;
    public UILabel CurrentTotalScore;
    public UILabel PlayScore;
    public UILabel PlayCombo;

    /// <summary>
    /// Loaded in Init and raised in End, so later rounds compare against the newest best without
    /// reloading it.
    /// </summary>
    int iBastScore = 0;

    public void Init()
    {
        BastObj.SetActive(true);
        CurrentObj.SetActive(false);
        PlayObj.SetActive(false);

        iBastScore = MonoSingleton<LocalDataManager>.instance.StrollBastScore_Get();
        BastScore.text = iBastScore.ToString();
    }

    public void Play()
    {
        BastObj.SetActive(false);
        CurrentObj.SetActive(false);
        PlayObj.SetActive(true);

        PlayComboObj.SetActive(false);

        Update_PlayScore(0);
        Update_PlayCombo(0);
    }

    public void End(int _iCurScore, int _iCurCombo)
    {
        BastObj.SetActive(true);
        CurrentObj.SetActive(true);
        PlayObj.SetActive(false);

        CurrentScore.text = _iCurScore.ToString();
        CurrentCombo.text = _iCurCombo.ToString();
        // For example, score 30 and combo 12 give a total of 42.
        int iValue = _iCurScore + _iCurCombo;
        CurrentTotalScore.text = iValue.ToString();
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_end);

        // Strict comparison: a total equal to the best is not a new record.
        if (iBastScore < iValue)
        {
            BastScore.text = iValue.ToString();
            MonoSingleton<LocalDataManager>.instance.StrollBastScore_Set(iValue);
            BastEffectObj.SetActive(true);
            MonoSingleton<GameManager>.instance.LeaderboardScore(iValue);
            MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);
            iBastScore = iValue;
        }
        else
        {
            BastEffectObj.SetActive(false);
        }
    }

    public void Update_PlayScore(int _iScore)
    {
        PlayScore.text = _iScore.ToString();
    }

    public void Update_PlayCombo(int _iCombo)
    {
        PlayCombo.text = string.Format("{0} Combo", _iCombo);

        // The combo panel is hidden while the combo is 0.
        PlayComboObj.SetActive(0 < _iCombo);
    }

    public void OnBtnEvent_Play()
    {
        MonoSingleton<StrollManager>.instance.GameStart();
    }

}

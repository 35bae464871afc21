/*
 * Drives the options window: on open it copies the saved language, sound toggles, music volume and
 * notification toggle from GameData and LocalDataManager into its sprites, slider and labels, and
 * each button handler changes one setting, writes it back through LocalDataManager and calls
 * SoundManager, GameManager or FarmManager to apply it. Coupon entry checks the typed code against
 * the locally stored used codes, then against the coupon table, and pays and records a code only
 * on a match. Cloud saving sets saveProcess, which blocks a second save and closing the window
 * until GameManager calls back, while a coroutine animates dots on the save label.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class UI_PopUp_Option : PopUp
{
    [SerializeField]
    private UILabel txt_Version;        // 게임 버전

    [SerializeField]
    private UISprite[] img_Language;    // 언어선택

    [SerializeField]
    private GameObject[] img_SoundSelect;  // 소리선택

    [SerializeField]
    private GameObject[] img_Noti_Select;  // 푸시알림

    [SerializeField]
    private UISlider bgmSlider; // 배경음크기

    [SerializeField]
    private UILabel txt_Cupon;      // 쿠폰번호

    [SerializeField]
    private PopUp_Inside OtherInfo;

    [SerializeField]
    private GameObject RestoreBtn;

    [SerializeField]
    private UILabel txt_Save;

    /// <summary>
    /// True from the moment Cloud_Save starts until SaveProcessComplete runs; while set, Cloud_Save
    /// and OnEvent_No return at once and SaveCoroutine keeps cycling.
    /// </summary>
    private bool saveProcess = false;
    /// <summary>
    /// Kept so SaveProcessComplete stops the same enumerator instance that Cloud_Save started.
    /// </summary>
    private System.Collections.IEnumerator saveCoroutine = null;

    /// <summary>
    /// One cached one-second wait, reused by every yield in SaveCoroutine.
    /// </summary>
    private WaitForSeconds waitTime = new WaitForSeconds(1f);

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Option;
        base.InitDetail();

        txt_Version.text = Application.version;
        Option_Language();
        Option_Sound();
        Option_Notification();
        txt_Cupon.text = Localization.Get("Cupon_Explain");

        // The restore button is hidden on every open, and nothing in this class shows it again.
        RestoreBtn.SetActive(false);
    }

    protected override void OnEvent_Yes() // 확 인
    {
        base.OnEvent_Yes();
        End();
    }

    public override void OnEvent_No()
    {
        // While a cloud save is running the close request is dropped, not queued, so the window
        // stays open.
        if (saveProcess)
        {
            return;
        }
        base.OnEvent_No();
        End();
    }

    private void Option_Language()
    {
        ELanguage language = MonoSingleton<LocalDataManager>.instance.Language_Get();
        // Slots 0 to 4 follow the order Korean, English, Japanese, simplified Chinese, traditional
        // Chinese; the current language gets Button1 and the rest Button2, so img_Language needs
        // at least five entries.
        img_Language[0].spriteName = language == ELanguage.Korean ? "Button1" : "Button2";
        img_Language[1].spriteName = language == ELanguage.English ? "Button1" : "Button2";
        img_Language[2].spriteName = language == ELanguage.Japanese ? "Button1" : "Button2";
        img_Language[3].spriteName = language == ELanguage.SimplifiedChinese ? "Button1" : "Button2";
        img_Language[4].spriteName = language == ELanguage.TraditionalChinese ? "Button1" : "Button2";
    }

    private void Option_Sound()
    {
        // OptionInfo slot 0 is the music flag, slot 1 the effect flag and slot 2 the notification
        // flag; any value above zero counts as on.
        img_SoundSelect[0].SetActive(0 < GameData.GetInstance().OptionInfo[0]);
        bgmSlider.value = GameData.GetInstance().BGM_Volume;
        img_SoundSelect[1].SetActive(0 < GameData.GetInstance().OptionInfo[1]);
    }

    private void Option_Notification()
    {
        img_Noti_Select[0].SetActive(0 < GameData.GetInstance().OptionInfo[2]);
    }

    public void SelectLanguage_ko()
    {
        SaveLanguage(ELanguage.Korean);
    }

    public void SelectLanguage_en()
    {
        SaveLanguage(ELanguage.English);
    }

    public void SelectLanguage_jp()
    {
        SaveLanguage(ELanguage.Japanese);
    }

    public void SelectLanguage_cns()
    {
        SaveLanguage(ELanguage.SimplifiedChinese);
    }

    public void SelectLanguage_cnt()
    {
        SaveLanguage(ELanguage.TraditionalChinese);
    }

    void SaveLanguage(ELanguage _language)
    {
        ELanguage language = MonoSingleton<LocalDataManager>.instance.Language_Get();
        // Picking the language already in use skips the save but still runs the refresh below.
        if (language != _language)
        {
            MonoSingleton<LocalDataManager>.instance.Language_Set(_language);
            switch (_language)
            {
                case ELanguage.Korean:
                    Localization.language = "Korea";
                    break;

                case ELanguage.Japanese:
                    Localization.language = "Japan";
                    break;

                case ELanguage.SimplifiedChinese:
                    Localization.language = "SimplifiedChinese";
                    break;

                case ELanguage.TraditionalChinese:
                    Localization.language = "TraditionalChinese";
                    break;

                // English and any other enum value fall through to the English table.
                default:
                    Localization.language = "English";
                    break;
            }
        }

        // Open windows are refreshed, an open menu is closed and the pot menu is re-initialised;
        // then PopUpMgr.OpenOption is called and this instance closes through OnEvent_No, which
        // does nothing while a cloud save is running.
        MonoSingleton<UIManager>.instance.WindowRefresh();
        if (MonoSingleton<UIManager>.instance.MenuState == MenuState.OPEN)
            MonoSingleton<UIManager>.instance.Btn_Menu_Down();

        MonoSingleton<FarmManager>.instance.InitPotMenu();

        MonoSingleton<UIManager>.instance.PopUpMgr.OpenOption();
        OnEvent_No();
    }

    public void SetSound_BGM()
    {
        // Toggle: a value above zero becomes 0, anything else (0 or negative) becomes 1; the whole
        // OptionInfo array is saved and the icons redrawn before SoundManager rechecks mute.
        GameData.GetInstance().OptionInfo[0] = 0 < GameData.GetInstance().OptionInfo[0] ? 0 : 1;
        MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);
        Option_Sound();
        MonoSingleton<SoundManager>.instance.CheckMute_BGM();
    }

    public void SetSound_BGM_Volume()
    {
        // Runs on slider change: the value is copied into GameData, saved, and then applied by
        // SoundManager.CheckVolume_BGM.
        GameData.GetInstance().BGM_Volume = bgmSlider.value;
        MonoSingleton<LocalDataManager>.instance.BGMVolumeInfo_Set(GameData.GetInstance().BGM_Volume);
        Option_Sound();
        MonoSingleton<SoundManager>.instance.CheckVolume_BGM();
    }

    public void SetSound_Effect()
    {
        GameData.GetInstance().OptionInfo[1] = 0 < GameData.GetInstance().OptionInfo[1] ? 0 : 1;
        MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);
        Option_Sound();
        MonoSingleton<SoundManager>.instance.CheckMute_Effect();
    }

    public void SetNotification_Effect()
    {
        // Same toggle rule as the sound flags; after saving, GameManager.LocalPushSetting and
        // FarmManager.RefreshLocalPush run with the new flag.
        GameData.GetInstance().OptionInfo[2] = 0 < GameData.GetInstance().OptionInfo[2] ? 0 : 1;
        MonoSingleton<LocalDataManager>.instance.OptionInfo_Set(GameData.GetInstance().OptionInfo);
        Option_Notification();
        MonoSingleton<GameManager>.instance.LocalPushSetting();
        MonoSingleton<FarmManager>.instance.RefreshLocalPush();
    }

    public void OnSubmit_Cupon() // 쿠폰등록
    {
        bool bStep = false;
        var inputCupon = txt_Cupon.text;
        List<string> usedCuponList = new List<string>();
        // A code already in the stored used list is rejected here, before the coupon table is
        // searched, and the input text is left as typed.
        MonoSingleton<LocalDataManager>.instance.CuponInfo_Get(ref usedCuponList);

        for (int i = 0; i < usedCuponList.Count; ++i)
            if (inputCupon.Equals(usedCuponList[i]))
            {
                OtherInfo.StartInsidePopup(Localization.Get("Option"), Localization.Get("Used_Cupon"));
                return;
            }

        // Matching is an exact, case-sensitive comparison with each entry's Name; the first match
        // pays its reward and ends the search, so a code listed twice in the table pays once.
        foreach (var p in GameData.GetInstance().DB_CuponMgr.DataList)
        {
            if (null != p.Value && inputCupon.Equals(p.Value.Name))
            {
                Debug.LogFormat("Cupon Test : {0}", inputCupon);
                usedCuponList.Add(p.Value.Name);
                string context = string.Format(Localization.Get("Cupon_Reward"), Localization.Get(p.Value.RewardType.ToString()), p.Value.Reward);
                OtherInfo.StartInsidePopup(Localization.Get("Cupon"), context);
                GameData.GetInstance().AddData(p.Value.RewardType, p.Value.Reward);
                bStep = true;
                break;
            }
        }

        // The input is cleared on both the paid and wrong-code paths; the used list is written
        // back only when a reward was paid.
        txt_Cupon.text = string.Empty;
        if (bStep)
            MonoSingleton<LocalDataManager>.instance.CuponInfo_Set(usedCuponList);
        else
            OtherInfo.StartInsidePopup(Localization.Get("Cupon"), Localization.Get("Wrong_Cupon"));
    }

    public void Link_Achievement() // 업적 연동
    {
        MonoSingleton<GameManager>.instance.Btn_Game_Achievement();
    }

    public void Link_Leaderboard() // 리더브보드 연동
    {
        MonoSingleton<GameManager>.instance.Btn_Game_Leaderboard();
    }

    public void Link_Facebook() // 페이스북
    {
        Application.OpenURL("https://facebook.studio.example/");
    }

    public void Link_Blog() // 블로그
    {
        Application.OpenURL("http://blog.studio.example/");
    }

    public void Link_Youtube() // 유투브
    {
        Application.OpenURL("https://youtube.studio.example/playlist");
    }

    public void Link_Twitter() // 트위터
    {
        Application.OpenURL("https://twitter.studio.example/");
    }

    public void Link_Cafe() // 카페
    {
        Application.OpenURL("http://cafe.studio.example/");
    }

    public void Link_Instargram() // 인스타그램
    {
        Application.OpenURL("https://instagram.studio.example/");
    }

    public void Cloud_Save()
    {
        if (saveProcess)
            return;

        saveProcess = true;
        saveCoroutine = SaveCoroutine();
        StartCoroutine(saveCoroutine);
        // LocalDataManager's pause handler is invoked directly with true before GameManager starts
        // the cloud save with SaveProcessComplete as its callback.
        MonoSingleton<LocalDataManager>.instance.OnApplicationPause(true);
        MonoSingleton<GameManager>.instance.CloudSaveProcess(SaveProcessComplete);
    }

    public void Cloud_Load()
    {
        MonoSingleton<GameManager>.instance.CloudLoadProcess();
    }

    /// <summary>
    /// Called back by GameManager when the cloud save ends: clears the flag, stops the dot
    /// animation and restores the label text.
    /// </summary>
    void SaveProcessComplete()
    {
        saveProcess = false;
        StopCoroutine(saveCoroutine);
        txt_Save.text = Localization.Get("Game_Save");
    }

    System.Collections.IEnumerator SaveCoroutine()
    {
        // Shows one to five dots, changing every second, so a full cycle lasts five seconds; each
        // write checks saveProcess so a pass already under way stops touching the label once the
        // save has ended.
        while (saveProcess)
        {
            if (saveProcess)
                txt_Save.text = ".";

            yield return waitTime;

            if (saveProcess)
                txt_Save.text = "..";

            yield return waitTime;

            if (saveProcess)
                txt_Save.text = "...";

            yield return waitTime;

            if (saveProcess)
                txt_Save.text = "....";

            yield return waitTime;

            if (saveProcess)
                txt_Save.text = ".....";

            yield return waitTime;
        }
    }

    public void RestorePurchases()
    {
        MonoSingleton<GameManager>.instance.Restore();
    }
}

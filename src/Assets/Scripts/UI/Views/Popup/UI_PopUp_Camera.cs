using System;
using UnityEngine;

public class UI_PopUp_Camera : PopUp
{
    [SerializeField]
    private UITexture img_SnapShot;

    public GameObject ShareReward;

    public void ImgLoad(Texture2D _texture)
    {
        var height = 1024;
        var width = (int)((0.8f) * ((1280.0f / Screen.height) * Screen.width));
        img_SnapShot.SetDimensions(width, height);
        img_SnapShot.mainTexture = _texture;

        ShareReward.SetActive(MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward());
    }

    protected override void InitDetail(params int[] _params)
    {
        m_type = PopUpType.Camera;
        base.InitDetail();
    }

    public void OnClick_BG()
    {
        MonoSingleton<GameManager>.instance.ReceiveShareReward();
    }

    protected override void OnEvent_Yes()
    {
        if (MonoSingleton<GameManager>.instance.ReceiveShareReward())
            return;

        StartCoroutine(ShareProcess());
    }

    System.Collections.IEnumerator ShareProcess()
    {
        if (!UniAndroidPermission.IsPermitted(AndroidPermission.WRITE_EXTERNAL_STORAGE))
        {
            UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE, OnAllow, OnDeny, OnDenyAndNeverAskAgain);
            yield break;
        }

        MonoSingleton<GameManager>.instance.Share();
        yield return CheckRewardEffect();
    }

    void OnAllow()
    {
        MonoSingleton<GameManager>.instance.Share();
    }

    void OnDeny()
    {
        MonoSingleton<UIManager>.instance.TryPermissionPopUp(Localization.Get("RequestPermission"),
                                                             Localization.Get("RequestPermission_Explain"),
                                                             Localization.Get("AuthorizePermission"),
                                                             Localization.Get("Close"), delegate
                                                             {
                                                                 UniAndroidPermission.RequestPermission(AndroidPermission.WRITE_EXTERNAL_STORAGE,
                                                                                                        OnAllow, OnDeny, OnDenyAndNeverAskAgain);
                                                             });
    }

    void OnDenyAndNeverAskAgain()
    {
        MonoSingleton<UIManager>.instance.TryPermissionPopUp(Localization.Get("RequestPermission"),
                                                             string.Format("{0}\n{1}", Localization.Get("RequestPermission_Explain"),
                                                                           Localization.Get("SetUpPermission_Explain")),
                                                             Localization.Get("SetUpPermission"),
                                                             Localization.Get("Close"), delegate
                                                             {
                                                                 RedirectAppSettings();
                                                             });
    }

    public void RedirectAppSettings()
    {
#if UNITY_ANDROID
        try
        {
            using (var unityClass = new AndroidJavaClass("com.unity3d.player.UnityPlayer"))
            using (var currentActivityObject = unityClass.GetStatic<AndroidJavaObject>("currentActivity"))
            {
                string packageName = currentActivityObject.Call<string>("getPackageName");
                using (var uriClass = new AndroidJavaClass("android.net.Uri"))
                using (var uriObject = uriClass.CallStatic<AndroidJavaObject>("fromParts", "package", packageName, null))
                using (var intentObject = new AndroidJavaObject("android.content.Intent", "android.settings.APPLICATION_DETAILS_SETTINGS", uriObject))
                {
                    intentObject.Call<AndroidJavaObject>("addCategory", "android.intent.category.DEFAULT");
                    intentObject.Call<AndroidJavaObject>("setFlags", 0x10000000); // FLAG_ACTIVITY_NEW_TASK = 0x10000000 ( 268435456 )
                    currentActivityObject.Call("startActivity", intentObject);
                }
            }
        }
        catch (Exception e)
        {
            Debug.LogException(e);
        }
#endif // UNITY_ANDROID
    }

    System.Collections.IEnumerator CheckRewardEffect()
    {
        yield return new WaitForSeconds(2.0f);
        ShareReward.SetActive(MonoSingleton<LocalDataManager>.instance.CanGetShareDailyReward());
        MonoSingleton<UIManager>.instance.CheckShareRewardEffect();
    }

    public override void OnEvent_No() // 닫 기
    {
        MonoSingleton<GameManager>.instance.ReceiveShareReward();
        Destroy(img_SnapShot.mainTexture);
        base.OnEvent_No();
        End();
    }
}

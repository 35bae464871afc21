/*
 * Plays the opening cut scene as a chain of coroutines. Start sizes the subtitle background to the
 * layout width and runs StartOpening, which yields Scene_1 through Scene_7 in turn. Each scene
 * shows, hides and moves entries of img, swaps their textures from texture, and shows localized
 * lines through the subtitle box, which waits for the player's click. Both the last scene and
 * OnSkip fade out the BG_3 cover, run the finish callback and destroy this object. Enum values are
 * used as array indices, so both arrays must be filled in enum order.
 */
using UnityEngine;
using System.Collections;

public class OpeningCutScene : MonoBehaviour 
{
    /// <summary>
    /// Indexed by CHTexture values, so slot n must hold the texture for the enum member with value
    /// n.
    /// </summary>
    [SerializeField] private Texture[] texture;
    /// <summary>
    /// Indexed by Img values, so it needs an entry for each of the 18 members, up to Hand_2 at
    /// index 17.
    /// </summary>
    [SerializeField] private UITexture[] img;

    [SerializeField] private Animation AniScene;
    [SerializeField] private CutSceneSubtitle SubtitleBox;

    [SerializeField] private UILabel Skip;
    [SerializeField] private GameObject OutLine;
    public UISprite TextBG;

    /// <summary>
    /// Set through SetFinishEvent and cleared by OnFinish after its first call.
    /// </summary>
    private System.Action OnEventEnd;

    /// <summary>
    /// Must equal WaitChangeAniTime's 0.1 s, because PlaySceneAni subtracts it once per 0.1 s wait
    /// to count down the clip length.
    /// </summary>
    private float changeAniTime = 0.1f;
    private WaitForSeconds WaitChangeAniTime = new WaitForSeconds(0.1f);
    private WaitForSeconds WaitShort = new WaitForSeconds(0.5f);
    private WaitForSeconds WaitOneSec = new WaitForSeconds(1f);
    private WaitForSeconds WaitTwoSec = new WaitForSeconds(2f);

    private void Start()
    {
        int iHeight = 152;
        int iWidth = MonoSingleton<UIManager>.instance.Layout.width;
        // Gives the subtitle background the full layout width at a fixed height of 152.
        TextBG.SetDimensions(iWidth, iHeight);

        StartCoroutine(StartOpening());
    }

    public void SetFinishEvent(System.Action _action)
    {
        OnEventEnd = _action;
    }
    private void OnFinish()
    {
        if (null != OnEventEnd)
        {
            OnEventEnd();
        }
        // Cleared after invoking, so any later OnFinish call does nothing.
        OnEventEnd = null;
    }

    public void OnSkip()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        SubtitleBox.gameObject.SetActive(false);
        Skip.gameObject.SetActive(false);
        // Stops the running scene chain, including the subtitle coroutines it yields, because they
        // run inside this behaviour's coroutine.
        StopAllCoroutines();
        StartCoroutine(StartSkip());
    }

    public IEnumerator StartSkip()
    {
        // BG_3 covers the screen for one second before the finish callback runs and the other
        // images are hidden behind it.
        img[(int)Img.BG_3].gameObject.SetActive(true);
        yield return WaitOneSec;

        OnFinish();

        for (int i = 0; i < img.Length; ++i)
        {
            if ((int)Img.BG_3 == i)
                continue;

            img[i].gameObject.SetActive(false);
        }

        yield return WaitOneSec;
        // The cover fades out after everything except BG_3 has been hidden.
        BG_3_Event();

        yield return WaitTwoSec;
        // Waits two seconds after the fade starts, where Scene_7 waits only one.
        Destroy(gameObject);
    }

    /// <summary>
    /// Each value is the index of its image in img.
    /// </summary>
    enum Img
    {
        BG_1,
        CH_1,

        CH_2,
        Eff_1,
        BG_2,
        Obj_1,  

        CH_3,
        CH_4,
        Obj_2,
        Hand_1,
        BG_3,

        CH_5,
        Eff_2,
        CH_6,
        CH_7,
        CH_8,
        BG_4,
        Hand_2,
    };

    /// <summary>
    /// Each value is the index of its texture in texture.
    /// </summary>
    enum CHTexture
    {
        CH_1_1,
        CH_1_2,

        CH_8_1,
        CH_8_2,
        CH_8_3,
        CH_9_1,
        CH_9_2,
        CH_9_3,
        CH_10_1,
        CH_10_2,
        CH_11_1,
        CH_11_2,
    }


    public IEnumerator StartOpening()
    {
        // When NoBanner is false, the skip label is moved down by 100 units.
        if(false == MonoSingleton<GameManager>.instance.NoBanner)
        {
            Vector3 vSkipPos = Skip.transform.localPosition;
            vSkipPos.y -= 100f;
            Skip.transform.localPosition = vSkipPos;
        }

        // Each scene runs to completion, including every click-gated subtitle, before the next one
        // starts.
        yield return Scene_1();
        yield return Scene_2();
        yield return Scene_3();
        yield return Scene_4();
        yield return Scene_5();
        yield return Scene_6();
        yield return Scene_7();
        yield return null;
    }

    public IEnumerator Scene_1()
    {
        img[(int)Img.BG_1].gameObject.SetActive(true);
        img[(int)Img.CH_1].gameObject.SetActive(true);
        img[(int)Img.CH_1].transform.localScale = Vector3.one;
        img[(int)Img.CH_1].transform.localPosition = new Vector3(0f, -925f, 0f);
        yield return WaitOneSec;

        // Alternates CH_1 between CH_1_1 and CH_1_2 while the opening_1 clip plays.
        yield return PlaySceneAni("opening_1"
            , Img.CH_1, CHTexture.CH_1_1, CHTexture.CH_1_2);
    }

    public IEnumerator Scene_2()
    {
        img[(int)Img.CH_2].gameObject.SetActive(true);

        img[(int)Img.BG_1].transform.localScale = new Vector3(3f, 3f, 1f);
        img[(int)Img.BG_1].transform.localPosition = new Vector3(178f, 424f, 0f);
        img[(int)Img.CH_1].transform.localScale = new Vector3(4f, 4f, 1f);
        img[(int)Img.CH_1].transform.localPosition = new Vector3(40f, -381f, 0f);
        // Waits one frame so the new transforms are applied before the next wait.
        yield return null;

        yield return WaitShort;
        img[(int)Img.Eff_1].gameObject.SetActive(true);

        // ShowSubtitle does not return until the player has clicked through the line.
        yield return ShowSubtitle(Localization.Get("Intro_0"));

        img[(int)Img.BG_2].gameObject.SetActive(true);
        yield return WaitShort;
        // Slides BG_2 up once the line starts; the call with true below slides it back down after
        // the second line.
        BG_2_Event();

        yield return ShowSubtitle(Localization.Get("Intro_1"));
        BG_2_Event(true);
        yield return WaitShort;

        img[(int)Img.CH_1].gameObject.SetActive(false);
        img[(int)Img.CH_2].gameObject.SetActive(false);
        img[(int)Img.Eff_1].gameObject.SetActive(false);
        img[(int)Img.BG_2].gameObject.SetActive(false);
    }

    public IEnumerator Scene_3()
    {
        img[(int)Img.BG_1].transform.localScale = new Vector3(5f, 5f, 1f);
        img[(int)Img.BG_1].transform.localPosition = new Vector3(174f, -221f, 0f);
        yield return null;

        img[(int)Img.Obj_1].gameObject.SetActive(true);
        yield return null;
        // Obj_1 first moves down from (679, 115) to (189, -701) over 1 s; event 2, two seconds
        // later, brings it back up over 2 s.
        Obj_1_Event(1);

        yield return WaitTwoSec;
        img[(int)Img.CH_3].gameObject.SetActive(true);
        yield return null;
        Obj_1_Event(2);

        yield return WaitOneSec;
        yield return ShowSubtitle(Localization.Get("Intro_2"));

        yield return null;
        img[(int)Img.Obj_1].gameObject.SetActive(false);
    }
    public IEnumerator Scene_4()
    {
        img[(int)Img.BG_1].transform.localScale = new Vector3(3f, 3f, 1f);
        img[(int)Img.BG_1].transform.localPosition = new Vector3(-294f, -72f, 0f);

        img[(int)Img.CH_4].gameObject.SetActive(true);
        img[(int)Img.Obj_2].gameObject.SetActive(true);
        img[(int)Img.Hand_1].gameObject.SetActive(true);
        yield return null;

        yield return ShowSubtitle(Localization.Get("Intro_3"));

        yield return null;
        // Only Hand_1 is hidden here; CH_4 stays active and is resized in the next two scenes.
        img[(int)Img.Hand_1].gameObject.SetActive(false);
    }

    public IEnumerator Scene_5()
    {
        img[(int)Img.BG_1].transform.localScale = Vector3.one;
        img[(int)Img.BG_1].transform.localPosition = Vector3.zero;

        // BG_1 is reset to its normal size while CH_4 is shrunk to 0.2.
        img[(int)Img.CH_4].transform.localScale = new Vector3(0.2f, 0.2f, 1f);
        img[(int)Img.CH_4].transform.localPosition = new Vector3(50f, 59f, 1f);
        yield return null;

        yield return ShowSubtitle(Localization.Get("Intro_4"));

        img[(int)Img.CH_5].gameObject.SetActive(true);
        yield return PlaySceneAni("opening_2"
            , Img.CH_5, CHTexture.CH_8_1, CHTexture.CH_8_2 );

        // Once the flip animation ends, CH_5 is left on CH_8_3.
        yield return ChangeImg(Img.CH_5, CHTexture.CH_8_3);

        img[(int)Img.Eff_2].gameObject.SetActive(true);
        yield return null;
        yield return ShowSubtitle(Localization.Get("Intro_5"));

        img[(int)Img.CH_5].gameObject.SetActive(false);
        img[(int)Img.Eff_2].gameObject.SetActive(false);
    }

    public IEnumerator Scene_6()
    {
        img[(int)Img.CH_6].gameObject.SetActive(true);
        img[(int)Img.CH_7].gameObject.SetActive(true);
        img[(int)Img.CH_8].gameObject.SetActive(true);

        img[(int)Img.BG_1].transform.localScale = new Vector3(3f, 3f, 1f);
        img[(int)Img.BG_1].transform.localPosition = new Vector3(-480f, -42f, 1f);


        img[(int)Img.CH_4].transform.localScale = new Vector3(0.3f, 0.3f, 1f);
        img[(int)Img.CH_4].transform.localPosition = new Vector3(-48.5f, -95f, 1f);


        yield return WaitOneSec;

        // Around each of the next lines, the textures of CH_6, CH_7 and CH_8 are swapped so the
        // image changes to match the line.
        yield return ChangeImg(Img.CH_8, CHTexture.CH_11_2);

        yield return ShowSubtitle(Localization.Get("Intro_6"));

        yield return ChangeImg(Img.CH_8, CHTexture.CH_11_1);

        yield return ChangeImg(Img.CH_7, CHTexture.CH_10_1);

        yield return ShowSubtitle(Localization.Get("Intro_7"));

        yield return ChangeImg(Img.CH_7, CHTexture.CH_10_2);


        yield return ChangeImg(Img.CH_6, CHTexture.CH_9_3);

        yield return ShowSubtitle(Localization.Get("Intro_8"));

        yield return ChangeImg(Img.CH_7, CHTexture.CH_10_1);

        yield return ChangeImg(Img.CH_6, CHTexture.CH_9_1);

        yield return ShowSubtitle(Localization.Get("Intro_9"));

        yield return null;
        img[(int)Img.CH_6].gameObject.SetActive(false);
        img[(int)Img.CH_7].gameObject.SetActive(false);
        img[(int)Img.CH_8].gameObject.SetActive(false);
        img[(int)Img.CH_4].gameObject.SetActive(false);
        img[(int)Img.BG_1].gameObject.SetActive(false);
    }

    public IEnumerator Scene_7()
    {
        img[(int)Img.Hand_2].gameObject.SetActive(true);
        img[(int)Img.BG_4].gameObject.SetActive(true);

        yield return WaitTwoSec;

        yield return ShowSubtitle(Localization.Get("Intro_10"));

        Skip.gameObject.SetActive(false);
        // BG_3 covers the screen before the finish callback and the hiding of the last images, as
        // in StartSkip.
        img[(int)Img.BG_3].gameObject.SetActive(true);
        yield return WaitOneSec;
        OnFinish();

        img[(int)Img.Hand_2].gameObject.SetActive(false);
        img[(int)Img.BG_4].gameObject.SetActive(false);
        yield return WaitOneSec;
        BG_3_Event();

        yield return WaitOneSec;
        // Destroyed one second after the BG_3 fade starts.
        Destroy(gameObject);
    }

    /// <summary>
    /// Plays the named clip and, every 0.1 s for the clip's length, shows the next texture from
    /// _params on the given image, wrapping back to the first. For a 0.35 s clip with two textures,
    /// fAniTime goes 0.35, 0.25, 0.15, 0.05 and then below zero, so four frames show textures 1, 2,
    /// 1, 2.
    /// </summary>
    IEnumerator PlaySceneAni( string _strAniName, Img _Img, params CHTexture[] _params)
    {
        AniScene.Play( _strAniName );

        float fAniTime = AniScene.GetClip(_strAniName).length;
        int iFlipId = 0;
        int iFlipMax = _params.Length;

        // Waits one frame after starting the clip, before the first texture change.
        yield return null;

        while (0f < fAniTime)
        {
            if (iFlipMax <= iFlipId)
            {
                iFlipId = 0;
            }

            img[(int)_Img].mainTexture = texture[(int)(_params[iFlipId])];

            yield return WaitChangeAniTime;

            iFlipId++;
            fAniTime -= changeAniTime;
        }

        // Stops the clip after the countdown ends, even if its real length was not a multiple of
        // 0.1 s.
        AniScene.Stop();
        yield return null;
    }

    IEnumerator ChangeImg(Img _Img, CHTexture _changeTexture)
    {
        // Swaps the texture at once and then yields one frame.
        img[(int)_Img].mainTexture = texture[(int)(_changeTexture)];
        yield return null;
    }

    IEnumerator ShowSubtitle(string _strSubtitle)
    {
        yield return null;

        yield return SubtitleBox.Appear();

        yield return SubtitleBox.SubTitle(_strSubtitle);

        // Keeps the finished line on screen for one second after the click before the box slides
        // away.
        yield return WaitOneSec;

        yield return SubtitleBox.Disappear();

        yield return null;
    }

    /// <summary>
    /// Slides BG_2 from y -289 up to -127 over 0.5 s; with bReverse it goes from -127 down to -289.
    /// Nothing happens if BG_2 has no TweenPosition.
    /// </summary>
    void BG_2_Event(bool bReverse = false)
    {

        TweenPosition tweenPos = img[(int)Img.BG_2].gameObject.GetComponent<TweenPosition>();
        if (null != tweenPos)
        {
            tweenPos.from.x = 0f;
            tweenPos.from.y = bReverse ? -127 : -289;
            tweenPos.from.z = 0f;
            tweenPos.to.x = 0f;
            tweenPos.to.y = bReverse ? -289 : -127;
            tweenPos.to.z = 0f;
            tweenPos.duration = 0.5f;
            tweenPos.ResetToBeginning();
            tweenPos.PlayForward();
        }
    }

    /// <summary>
    /// Event 1 and event 2 each set up and restart the position tween; only event 2 also enables
    /// the rotation tween. Any other value does nothing.
    /// </summary>
    void Obj_1_Event(int _event)
    {
        TweenPosition tweenPos = img[(int)Img.Obj_1].gameObject.GetComponent<TweenPosition>();
        TweenRotation tweenRot = img[(int)Img.Obj_1].gameObject.GetComponent<TweenRotation>();

        switch (_event)
        {
            case 1:
                if (null != tweenPos)
                {
                    tweenPos.enabled = true;
                    tweenPos.from.x = 679f;
                    tweenPos.from.y = 115f;
                    tweenPos.from.z = 0f;
                    tweenPos.to.x = 189f;
                    tweenPos.to.y = -701f;
                    tweenPos.to.z = 0f;
                    tweenPos.duration = 1f;
                    tweenPos.ResetToBeginning();
                    tweenPos.PlayForward();
                }
                break;
            case 2:
                if (null != tweenPos)
                {
                    tweenPos.enabled = true;
                    tweenPos.from.x = 189f;
                    tweenPos.from.y = -701f;
                    tweenPos.from.z = 0f;
                    tweenPos.to.x = 189f;
                    tweenPos.to.y = 115f;
                    tweenPos.to.z = 0f;
                    tweenPos.duration = 2f;
                    tweenPos.ResetToBeginning();
                    tweenPos.PlayForward();
                }

                if (null != tweenRot)
                {
                    // Only enabled here; the rotation's settings come from the component as it is
                    // set up on the object.
                    tweenRot.enabled = true;
                }
                break;

        }
    }

    /// <summary>
    /// Hides OutLine and fades BG_3 from fully opaque to transparent, revealing whatever is behind
    /// it.
    /// </summary>
    void BG_3_Event()
    {
        OutLine.SetActive(false);
        TweenAlpha tweenAlpha  = img[(int)Img.BG_3].gameObject.GetComponent<TweenAlpha>();
        if (null != tweenAlpha)
        {
            tweenAlpha.from = 1f;
            tweenAlpha.to = 0f;
            tweenAlpha.ResetToBeginning();
            tweenAlpha.PlayForward();
        }
    }
}

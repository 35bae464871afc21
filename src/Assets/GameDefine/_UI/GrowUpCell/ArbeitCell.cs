/*
 * Drives one list cell for a single part-time job: Init takes a job record, loads its two
 * animation textures, looks up the saved job state by ID and computes the reward, then Refresh
 * sorts the cell into locked, ready, running or finished. While the object is enabled, one
 * coroutine re-checks the job once per second and another swaps the main texture every 0.1 seconds
 * while it runs. The reward is always the base power times (1 + count × 0.01 + tier × 10), where
 * the tier is count / 10 capped at 9. OnClickEvent starts a job, or collects a finished one and
 * then re-runs Refresh.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class ArbeitCell : MonoBehaviour
{
	//지역 변수
	[SerializeField]	private UILabel	    txt_Name;
	[SerializeField]	private UISprite	img_Guage;
	[SerializeField]	private UILabel		txt_TotalMoney;
	[SerializeField]	private UILabel		txt_RmainTime;

	[SerializeField]	private UITexture	img_Main;

	[SerializeField]	private UILabel		txt_BtnMoney;
	[SerializeField]	private UISprite	img_BtnMoney;
	[SerializeField]	private UILabel		txt_Btn;
	[SerializeField]	private UISprite	img_Btn;

	[SerializeField]	private UISprite[]	LockBackGround;
	[SerializeField]	private UISprite	Lock;
	[SerializeField]	private UILabel		txt_Lock;

	[SerializeField]	private GameObject	obj_Tag;
	[SerializeField]	private UILabel		txt_TagMoney;
	[SerializeField]	private UILabel		txt_PositionName;
	[SerializeField]	private TweenScale	PromotionTween;

	/// <summary>
	/// Job definition from the data table; set by Init, and Refresh returns early while it is null.
	/// </summary>
	private GDS_ClientDefine.GDS_Arbeit dbData;
	/// <summary>
	/// Saved state for this job (running flag, start time, count); null until the job has been
	/// started once.
	/// </summary>
	private ArbeitData currnetData;
	/// <summary>
	/// Two frames for the running animation, filled in Init and alternated by DoingAni.
	/// </summary>
	private Texture[]		textureArbeit = new Texture[2];

    /// <summary>
    /// Recomputed from the current time on each check; it goes negative once the job has run longer
    /// than fullTime.
    /// </summary>
    private System.TimeSpan remainTime = new System.TimeSpan();
	private System.TimeSpan fullTime = new System.TimeSpan();
    BigData money = new BigData();

	private MouseInfo mouseInfo;

	/// <summary>
	/// The waits are static, so every cell shares the same instances; a coroutine can yield them
	/// again and again.
	/// </summary>
	private static WaitForSeconds WaitCheckTime = new WaitForSeconds(1f);
	private static WaitForSeconds WaitCheckTime_Ani = new WaitForSeconds(0.1f);

	private bool aniSwap = false;

	/// <summary>
	/// Each promotion tier adds 10 to the multiplier, which is 1000 percent of base power.
	/// </summary>
	private const int Promotion_MulVal = 10;

    private void Start()
    {
        if(MonoSingleton<UIManager>.instance.NeedCellScale)
            this.gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
    }

    private void OnEnable()
    {
        // Both loops start on every enable and are stopped in OnDisable, so a hidden cell does no
        // polling.
        StartCoroutine(DoingMoney());
        StartCoroutine(DoingAni());
    }

    private void OnDisable()
    {
        StopAllCoroutines();
    }

    IEnumerator DoingMoney()
    {
        while (true)
        {
            CheckDoingData();
            yield return WaitCheckTime;
        }
    }

    /// <summary>
    /// The frame only advances while the job is running; otherwise the last texture set stays on
    /// screen.
    /// </summary>
    IEnumerator DoingAni()
    {
        while (true)
        {
            if(currnetData != null && currnetData.Doing)
            {
				img_Main.mainTexture = (aniSwap) ? textureArbeit[0] : textureArbeit[1];
				aniSwap = !aniSwap;
            }
            yield return WaitCheckTime_Ani;
        }
    }


    /// <summary>
    /// This is the same branch Refresh takes for an unlocked, running job: a negative remaining
    /// time shows the finished state, otherwise the progress is updated.
    /// </summary>
    void CheckDoingData()
    {
		if(currnetData != null && currnetData.Doing)
        {
            System.TimeSpan real = MonoSingleton<TimeManager>.instance.GetRealTime.Subtract(currnetData.StartTime);
			remainTime = fullTime.Subtract(real);

            if (remainTime.Ticks < 0)
                Done();
            else
                Doing();
        }
    }

	/// <summary>
	/// Init must run before the cell is useful, since Refresh, Ready, Done and Doing all read
	/// dbData.
	/// </summary>
	public void Init(GDS_ClientDefine.GDS_Arbeit _data)
	{
        dbData = _data;
		for (int i = 0; i < textureArbeit.Length; ++i)
		{
			textureArbeit[i] = GameData.GetInstance().GetArbeitTexture(dbData.Name, i);
		}


		txt_Name.text = Localization.Get(dbData.Name);
		// The lock text names the required mouse and the level constant that Refresh compares
		// against.
		txt_Lock.text = string.Format(Localization.Get("Condition_Cell"), Localization.Get(GameDefine.GetMouseName(dbData.MouseType, 0)), GameData.GetInstance().constant_StartArbeitLv);
		img_Main.mainTexture = textureArbeit[0];

		fullTime = System.TimeSpan.FromSeconds(dbData.Time);

		img_Guage.fillAmount = 0;
		remainTime = fullTime;
		txt_RmainTime.text = string.Format("{0:d2}:{1:d2}:{2:d2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);


		// The state is looked up once here and again on each click; Refresh works from this cached
		// reference.
		currnetData = MonoSingleton<MouseManager>.instance.FindArbeitData(dbData.ID);
        uint currentCount = (currnetData == null) ? 0 : currnetData.Count;
        // Worked example: a count of 25 gives tier (uint)2.5 = 2; a count of 100 or more would
        // give 10 or more, so the next line caps it at 9.
        uint promotionCount = (uint)(currentCount * 0.1);
        promotionCount = (promotionCount < 9 ? promotionCount : 9);

        money.Clear();
        money.Add(dbData.Power, dbData.Power_Unit);

        // Power is multiplied by mulValue and then base power is added again, so the total is
        // Power × (1 + mulValue). For a count of 25, mulValue = 0.25 + 20 = 20.25 and the label
        // shows 2125%.
        float mulValue = currentCount * 0.01f + promotionCount * Promotion_MulVal;
        money.Mul(mulValue);
        money.Add(dbData.Power, dbData.Power_Unit);

        txt_TotalMoney.text = string.Format("{0}({1:f0}%)", money.GetValString(), (mulValue + 1) * 100);

        txt_PositionName.text = Localization.Get(string.Format("Promotion_{0}", promotionCount));

		Refresh();
	}

	private void Refresh()
	{
		if(dbData == null)
			return;

		mouseInfo = MonoSingleton<MouseManager>.instance.GetMouseInfo(dbData.MouseType);
        // While the mouse is below the start level, the cell is greyed out and shows the ready
        // layout, and OnClickEvent ignores clicks.
        if (mouseInfo.iLv < GameData.GetInstance().constant_StartArbeitLv)
        {
            SetLock(true);

            Ready();
        }
        else
        {
            SetLock(false);

            if (currnetData != null)
            {
                if (currnetData.Doing == false)
                    Ready();
                else
                {
                    System.TimeSpan real = MonoSingleton<TimeManager>.instance.GetRealTime.Subtract(currnetData.StartTime);
                    remainTime = fullTime.Subtract(real);

                    if (remainTime.Ticks < 0)
                        Done();
                    else
                        Doing();

                }

            }
            else
                Ready();
        }
	}

	/// <summary>
	/// The last background sprite keeps 0.7 alpha in both states; the others switch between plain
	/// gray and white.
	/// </summary>
	private void SetLock(bool _bLock)
	{
		for (int i = 0; i < LockBackGround.Length; ++i)
		{
			if (i == LockBackGround.Length - 1)
				LockBackGround[i].color = (_bLock ? new Color(0.5f, 0.5f, 0.5f, 0.7f) : new Color(1, 1, 1, 0.7f));
			else
				LockBackGround[i].color = (_bLock ? Color.gray : Color.white);
		}

		Lock.gameObject.SetActive(_bLock);
		txt_Name.color = (_bLock ? Color.gray : Color.white);
		txt_PositionName.color = (_bLock ? Color.gray : Color.white);
	}

	/// <summary>
	/// Ready layout: the count label is centred (x = 0) because the money icon is hidden. It uses
	/// the same reward formula as Init and shows a zero gauge with the full duration.
	/// </summary>
	private void Ready()
	{
        img_Btn.gameObject.SetActive(true);
		obj_Tag.SetActive(false);

		txt_BtnMoney.gameObject.SetActive(true);
		img_BtnMoney.gameObject.SetActive(false);

        Vector3 pos = txt_BtnMoney.transform.localPosition;
        pos.x = 0;
        txt_BtnMoney.transform.localPosition = pos;

        uint currentCount = (currnetData == null) ? 0 : currnetData.Count;
        uint promotionCount = (uint)(currentCount * 0.1);
        promotionCount = (promotionCount < 9 ? promotionCount : 9);

        txt_BtnMoney.text = string.Format(Localization.Get("Arbeit_Count"),currentCount);
		txt_Btn.text = Localization.Get("Arbeit_Start");
		img_Btn.spriteName = "Icon_LevelUP01";

        money.Clear();
        money.Add(dbData.Power, dbData.Power_Unit);

        float mulValue = currentCount * 0.01f + promotionCount * Promotion_MulVal;
        money.Mul(mulValue);
        money.Add(dbData.Power, dbData.Power_Unit);

        txt_TotalMoney.text = string.Format("{0}({1:f0}%)", money.GetValString(), (mulValue + 1) * 100);

        
		img_Guage.fillAmount = 0;
		remainTime = fullTime;
		txt_RmainTime.text = string.Format("{0:d2}:{1:d2}:{2:d2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);

		img_Main.color = Color.gray;
    }

    /// <summary>
    /// Finished layout: the money icon is shown, so the label moves to x = 11. The label shows the
    /// full reward, the same value a click would pay.
    /// </summary>
    private void Done()
    {
		img_Btn.gameObject.SetActive(true);
		obj_Tag.SetActive(false);

		txt_BtnMoney.gameObject.SetActive(true);
		img_BtnMoney.gameObject.SetActive(true);

        Vector3 pos = txt_BtnMoney.transform.localPosition;
        pos.x = 11;
        txt_BtnMoney.transform.localPosition = pos;

		txt_Btn.text = Localization.Get("Arbeit_End");
		img_Btn.spriteName = "Icon_LevelUP02";

		img_Guage.fillAmount = 1;
		txt_RmainTime.text = "00:00:00";


        img_Main.color = Color.white;
        

        money.Clear();
        money.Add(dbData.Power, dbData.Power_Unit);

        // Done and Doing both dereference currnetData, so they are reached only after a null check
        // in Refresh or CheckDoingData.
        uint promotionCount = (uint)(currnetData.Count * 0.1);
        promotionCount = (promotionCount < 9 ? promotionCount : 9);
        float mulValue = 1 + currnetData.Count * 0.01f + promotionCount * Promotion_MulVal;

        money.Mul(mulValue);

        txt_BtnMoney.text = money.GetValString();
    }

    /// <summary>
    /// Running layout: the button is hidden and a tag shows the reward earned so far, in proportion
    /// to the elapsed time.
    /// </summary>
    private void Doing()
    {
		img_Btn.gameObject.SetActive(false);
		obj_Tag.SetActive(true);

        System.TimeSpan real = MonoSingleton<TimeManager>.instance.GetRealTime.Subtract(currnetData.StartTime);
        remainTime = fullTime.Subtract(real);

        // Example: a 60 s job started 15 s ago leaves 45 s, so the fill is 1 − 45/60 = 0.25. The
        // next lines scale the tag money by this same fill.
        img_Guage.fillAmount = 1f - (float)(remainTime.TotalSeconds / fullTime.TotalSeconds);
		txt_RmainTime.text = string.Format("{0:d2}:{1:d2}:{2:d2}", remainTime.Hours, remainTime.Minutes, remainTime.Seconds);

        img_Main.color = Color.white;

        money.Clear();
        money.Add(dbData.Power, dbData.Power_Unit);
        uint promotionCount = (uint)(currnetData.Count * 0.1);
        promotionCount = (promotionCount < 9 ? promotionCount : 9);
        float mulValue = 1 + currnetData.Count * 0.01f + promotionCount * Promotion_MulVal;
        money.Mul(mulValue);

        money.Mul(img_Guage.fillAmount);

        txt_TagMoney.text = money.GetValString();
    }


	public void OnClickEvent()
	{

        // mouseInfo is set in Refresh, which Init calls.
        if (mouseInfo.iLv < GameData.GetInstance().constant_StartArbeitLv)
            return;

        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);

        // The state is fetched again so the click acts on the current saved state, not only the
        // copy cached at Init.
        currnetData = MonoSingleton<MouseManager>.instance.FindArbeitData(dbData.ID);

        //해당 사무실 일하는 중
        if(currnetData != null)
        {
            //일을 하러 가라
            if (currnetData.Doing == false)
            {
                MonoSingleton<MouseManager>.instance.ChangeArbeitData(dbData.ID, true);
			    Refresh();
            }
            //일하는 중이니 돈받으러 가라
            else
            {
                System.TimeSpan real = MonoSingleton<TimeManager>.instance.GetRealTime.Subtract(currnetData.StartTime);
                // A click while the job is still running does nothing beyond the button sound,
                // because of the return below.
                remainTime = System.TimeSpan.FromSeconds(dbData.Time).Subtract(real);
                if (remainTime.Ticks < 0)
                {

                    money.Clear();
                    money.Add(dbData.Power, dbData.Power_Unit);
                    // The reward uses the count from before ChangeArbeitData, so the payout
                    // matches what Done displayed.
                    uint uPrevPromotionCount = (uint)(currnetData.Count * 0.1);
                    uPrevPromotionCount = (uPrevPromotionCount < 9 ? uPrevPromotionCount : 9);
                    float mulValue = 1 + currnetData.Count * 0.01f + uPrevPromotionCount * Promotion_MulVal;

                    money.Mul(mulValue);


                    GameData.GetInstance().MoneySellStock(money.GetData());

                    MonoSingleton<MouseManager>.instance.ChangeArbeitData(dbData.ID, false);

                    // The count is read back after the state change. A higher tier than before
                    // plays the promotion label effect, sound and tween.
                    uint currentCount = MonoSingleton<MouseManager>.instance.FindArbeitData(dbData.ID).Count;
                    uint promotionCount = (uint)(currentCount * 0.1);
                    promotionCount = (promotionCount < 9 ? promotionCount : 9);
                    //승급을 했다면 
                    if(uPrevPromotionCount < promotionCount)
                    {
                        txt_PositionName.text = Localization.Get(string.Format("Promotion_{0}", promotionCount));

                        MonoSingleton<UIManager>.instance.TryCreateLoveEffect(txt_PositionName.gameObject);
                        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.gacha_new);
                        PromotionTween.ResetToBeginning();
                        PromotionTween.PlayForward();
                    }

			        Refresh();
                }

                return;
            }
        }
        else
        {
            // With no saved state yet, the job is started and the new record is fetched so that
            // Refresh sees it as running.
            MonoSingleton<MouseManager>.instance.ChangeArbeitData(dbData.ID, true);
            currnetData = MonoSingleton<MouseManager>.instance.FindArbeitData(dbData.ID);

			Refresh();
        }
            

		
	}
}

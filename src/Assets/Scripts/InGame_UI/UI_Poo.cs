/*
 * A tappable poo sprite. Init either puts it on the wheel with its collider off, or leaves it
 * resting with the collider on and a click callback attached, and rolls whether it is gold. A
 * click while resting passes the poo to its callback. TryMove then flies it along a random cubic
 * Bezier to a goal taken from UIManager, and TryClean credits one Poo and deactivates it. State
 * controls whether clicks are accepted, and Active shows whether the object is in use.
 */
using UnityEngine;
using System.Collections;
using System;
using Random = UnityEngine.Random;

public class UI_Poo : MonoBehaviour
{
    [SerializeField] private UISprite   img_Poo;
    [SerializeField] private BoxCollider col_Poo;

    public Action<UI_Poo> OnEventPooClick = null;

    private PooState State = PooState.Idle;
    public Vector2 GoalPos = Vector2.zero;
    private Vector2[] BezierPos = new Vector2[4];

    private float fCurTime = 0.0f;
    private bool bGoldPoo = false;
    private bool active = false;

    private float MAX_MOVE_TIME = 0.5f;

    private string NormalPooName = "Poo_0_1";
    private string GoldPooName = "Poo_0_2";

    public bool IsGoldPoo {
        get { return bGoldPoo; }
    }

    public bool Active {
        get { return active; }
    }

    /// <summary>
    /// Sprite names follow Poo_&lt;costume&gt;_1 for normal and Poo_&lt;costume&gt;_2 for gold, so
    /// costume 3 gives Poo_3_1 or Poo_3_2.
    /// </summary>
    public void SetPooCostume(int iCostume)
    {
        NormalPooName = string.Format("Poo_{0}_1", iCostume);
        GoldPooName = string.Format("Poo_{0}_2", iCostume);
        img_Poo.spriteName = bGoldPoo ? GoldPooName : NormalPooName;
        img_Poo.MakePixelPerfect();
    }

    private void InitGoldPoo(int iCostume)
    {
        // Integer Range gives 0 to 999, so the chance is constant_GoldPooPermil in a thousand; a
        // value of 50 makes about 5% of poos gold.
        if (Random.Range(0, 1000) < GameData.GetInstance().constant_GoldPooPermil)
            bGoldPoo = true;
        else
            bGoldPoo = false;
        SetPooCostume(iCostume);
    }

    public void Init(bool _bOnWheel, int iCostume, Action<UI_Poo> _CallBackEvent)
    {
        active = true;
        if (_bOnWheel)
        {
            State = PooState.OnWheel;
            col_Poo.enabled = false;
        }
        else
        {
            State = PooState.Stay;
            col_Poo.enabled = true;
            // Added with +=; TryClean resets the field to null, so a reused object does not keep
            // callbacks from earlier Init calls.
            OnEventPooClick += _CallBackEvent;
        }
        InitGoldPoo(iCostume);
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// After this, OnClickEvent ignores clicks because the state is no longer Stay, and the
    /// disabled collider stops taps from reaching the object.
    /// </summary>
    public void ChangePooState()
    {
        State = PooState.OnWheel;
        col_Poo.enabled = false;
    }

    public void OnClickEvent()
    {
        if (State == PooState.Stay && OnEventPooClick != null)
            OnEventPooClick(this);
    }

    public void TryMove()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.poo);
        GoalPos = MonoSingleton<UIManager>.instance.GetPooGoalPos();

        State = PooState.Move;
        InitBezierCurve();
        StartCoroutine(Move());
    }

    private IEnumerator Move()
    {
        // InitBezierCurve resets fCurTime to 0 before this coroutine starts. The final evaluation
        // at 1 puts the poo exactly on GoalPos, and one more frame passes before cleanup.
        while (MAX_MOVE_TIME > fCurTime)
        {
            fCurTime += Time.deltaTime;
            float fPercent = fCurTime / MAX_MOVE_TIME;
            transform.localPosition = PointOnCubicBezier(BezierPos, fPercent);
            yield return null;
        }
        transform.localPosition = PointOnCubicBezier(BezierPos, 1.0f);
        yield return null;
        TryClean();
    }

    /// <summary>
    /// Can also be called directly. Deactivating the object stops any running Move coroutine,
    /// because Unity halts coroutines on inactive objects.
    /// </summary>
    public void TryClean()
    {
        GameData.GetInstance().AddData(CurrencyDataType.Poo, 1);
        State = PooState.Clean;
        OnEventPooClick = null;
        this.gameObject.SetActive(false);
        active = false;
    }

    /// <summary>
    /// Unlike the gold reward's path, the inner points also get random vertical offsets of up to 50
    /// around the start and goal heights.
    /// </summary>
    private void InitBezierCurve()
    {
        fCurTime = 0.0f;

        BezierPos[0].x = this.transform.localPosition.x;
        BezierPos[0].y = this.transform.localPosition.y;
        BezierPos[1].x = Random.Range(-150.0f, 150.0f);
        BezierPos[1].y = this.transform.localPosition.y + Random.Range(-50.0f, 50.0f);
        BezierPos[2].x = Random.Range(-50.0f, 50.0f);
        BezierPos[2].y = GoalPos.y + Random.Range(-50.0f, 50.0f);
        BezierPos[3] = GoalPos;
    }

    private Vector2 PointOnCubicBezier(Vector2[] cp, float t)
    {
        float ax, bx, cx;
        float ay, by, cy;
        float tSquared, tCubed;
        Vector2 result;

        cx = 3.0f * (cp[1].x - cp[0].x);
        bx = 3.0f * (cp[2].x - cp[1].x) - cx;
        ax = cp[3].x - cp[0].x - cx - bx;

        cy = 3.0f * (cp[1].y - cp[0].y);
        by = 3.0f * (cp[2].y - cp[1].y) - cy;
        ay = cp[3].y - cp[0].y - cy - by;

        tSquared = t * t;
        tCubed = tSquared * t;

        result.x = (ax * tCubed) + (bx * tSquared) + (cx * t) + cp[0].x;
        result.y = (ay * tCubed) + (by * tSquared) + (cy * t) + cp[0].y;

        return result;
    }
}

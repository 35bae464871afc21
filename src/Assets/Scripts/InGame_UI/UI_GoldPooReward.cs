/*
 * Animates one collected currency icon. Init picks the sprite and a random cubic Bezier path;
 * Update then grows the icon from half size to 1.5 over 0.2 seconds and moves it along the curve
 * over MAX_MOVE_TIME. Clear credits one unit of the currency and hides the object. Active stays
 * true from Init until Clear, so callers can tell whether the icon is still moving.
 */
using UnityEngine;

public class UI_GoldPooReward : MonoBehaviour
{
    [SerializeField] private UISprite Img_Bezier;

    private float fCurTime = 0.0f;
    private bool bAppear = false;
    private bool bMove = false;
    private bool bActive = false;

    private Vector2 StartPos = Vector2.zero;
    private Vector2 GoalPos = Vector2.zero;
    private Vector2[] BezierPos = new Vector2[4];
    private Vector3 vBigSize = new Vector3(2.0f, 2.0f, 1.0f);

    private float MAX_MOVE_TIME = 0.5f;
    private CurrencyDataType Type = CurrencyDataType.Sprout;

    public bool Active
    {
        get { return bActive; }
    }

    public void Init(CurrencyDataType _eType, Vector3 _vStart, Vector3 _vGoal)
    {
        Type = _eType;

        StartPos = _vStart;
        GoalPos = _vGoal;

        // Only SunSeed and Sprout have sprites here; any other type keeps whatever sprite the
        // UISprite already had.
        switch (Type)
        {
            case CurrencyDataType.SunSeed: Img_Bezier.spriteName = "Icon_SunflowerSeed"; break;
            case CurrencyDataType.Sprout: Img_Bezier.spriteName = "Icon_SunflowerSprout"; break;
        }
        Img_Bezier.MakePixelPerfect();

        InitBezierCurve();

        bActive = true;
        bMove = false;
        bAppear = true;
        transform.localPosition = StartPos;
        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// The two inner control points take a random x in absolute local coordinates rather than
    /// offset from the start, and use the start and goal heights, so each flight bends sideways
    /// differently.
    /// </summary>
    private void InitBezierCurve()
    {
        fCurTime = 0.0f;

        BezierPos[0] = StartPos;
        BezierPos[1].x = Random.Range(-150.0f, 150.0f);
        BezierPos[1].y = StartPos.y;
        BezierPos[2].x = Random.Range(-50.0f, 50.0f);
        BezierPos[2].y = GoalPos.y;
        BezierPos[3] = GoalPos;
    }

    /// <summary>
    /// Polynomial form of the cubic Bezier: a, b and c are set so that t = 0 gives cp[0] and t = 1
    /// gives cp[3]. For x values 0, 100, 0, 0 the coefficients are c = 300, b = -600 and a = 300,
    /// and t = 0.5 gives 37.5.
    /// </summary>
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

    private Vector2 PointOnPercent(Vector2[] cp, float t)
    {
        float fLength;

        Vector2 vDir = cp[3] - cp[0];
        fLength = vDir.magnitude * t;
        vDir.Normalize();

        return cp[0] + (vDir * fLength);
    }

    void Update()
    {
        if (bAppear)
        {
            fCurTime += Time.deltaTime;
            // Scale is 0.5 plus the elapsed fraction, so 0.1 seconds in the icon is at 1.0. Once
            // the fraction reaches 1, the scale is set to exactly 1.5 and the timer resets for the
            // move.
            float fPercent = fCurTime / 0.2f;

            if (fPercent < 1.0f)
            {
                vBigSize.x = 0.5f + fPercent;
                vBigSize.y = 0.5f + fPercent;
                transform.localScale = vBigSize;
            }
            else
            {
                vBigSize.x = 1.5f;
                vBigSize.y = 1.5f;
                transform.localScale = vBigSize;

                bAppear = false;
                bMove = true;
                fCurTime = 0.0f;
            }
        }
        else if (bMove)
        {
            fCurTime += Time.deltaTime;
            float fPercent = fCurTime / MAX_MOVE_TIME;

            if (fPercent < 1.0f)
            {
                transform.localPosition = PointOnCubicBezier(BezierPos, fPercent);
            }
            else
            {
                // Evaluating at exactly 1 puts the icon on GoalPos even when the last frame went
                // past the end time.
                transform.localPosition = PointOnCubicBezier(BezierPos, 1.0f);
                Clear();
            }
        }
    }

    private void Clear()
    {
        // Only SunSeed and Sprout are credited; other types end the animation without adding
        // anything.
        switch (Type)
        {
            case CurrencyDataType.SunSeed:
            case CurrencyDataType.Sprout: GameData.GetInstance().AddData(Type, 1); break;
        }

        bAppear = false;
        bMove = false;
        bActive = false;
        fCurTime = 0.0f;
        this.gameObject.SetActive(false);
    }
}

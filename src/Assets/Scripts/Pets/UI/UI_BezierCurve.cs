/*
 * Flies one icon sprite from a start position to a goal position in half a second, then hides it.
 * Init picks the sprite, shifts the end points by effect type, builds four control points and
 * activates the object. Update advances time: water moves in a straight line and the other types
 * follow a cubic Bezier curve. Active stays true from Init until the flight ends, so a caller can
 * see whether this instance is busy.
 */
using UnityEngine;

public class UI_BezierCurve : MonoBehaviour
{
    [SerializeField]
    UISprite Img_Bezier;

    float fCurTime = 0f;

    bool bMove = false;
    bool bActive = false;
    public bool Active { get { return bActive; } }

    Vector2 StartPos = Vector2.zero;
    Vector2 GoalPos = Vector2.zero;
    Vector2[] BezierPos = new Vector2[4];

    /// <summary>
    /// Applied after MakePixelPerfect, so the icon shows at twice its sprite's native size.
    /// </summary>
    Vector3 vBigSize = new Vector3(2f, 2f, 1f);

    /// <summary>
    /// Flight time in seconds; Update divides elapsed time by it to get t.
    /// </summary>
    float MAX_MOVE_TIME = 0.5f;

    EFarmEffect Type = EFarmEffect.Water;

    public void Init(EFarmEffect _eEffect, Vector3 _vStart, Vector3 _vGoal)
    {
        Type = _eEffect;
        StartPos = _vStart;
        GoalPos = _vGoal;
        
        switch(Type)
        {
            case EFarmEffect.Water:
                Img_Bezier.spriteName = "BgAcc_0";
                GoalPos.x += Random.Range(-50f, 50f);
                GoalPos.y += Random.Range(-15f, 15f);
                // Water falls straight down: the start sits 1000 units above the jittered goal,
                // e.g. goal (10, -5) gives start (10, 995).
                StartPos = GoalPos;
                StartPos.y += 1000f;
                break;
            case EFarmEffect.Poo:
                // The sprite name includes the poo manager's Costume value; the goal is jittered
                // by up to 50 across and 15 up or down.
                Img_Bezier.spriteName = string.Format("Icon_Poo_{0}", MonoSingleton<UIManager>.instance.PooManager.Costume);
                GoalPos.x += Random.Range(-50f, 50f);
                GoalPos.y += Random.Range(-15f, 15f);
                break;
            case EFarmEffect.Seed:
                Img_Bezier.spriteName = "Icon_SunflowerSeed";
                // Seed jitters the start instead of the goal.
                StartPos.x += Random.Range(-50f, 50f);
                StartPos.y += Random.Range(-50f, 50f);
                break;
            case EFarmEffect.Sprout:
                Img_Bezier.spriteName = "Icon_SunflowerSprout";
                break;
        }
        Img_Bezier.MakePixelPerfect();
        Img_Bezier.transform.localScale = vBigSize;
        
        InitBezierCurve();

        bActive = true;
        bMove = true;
        // The position is set to the start before activation, so the first visible frame is at the
        // start.
        transform.localPosition = StartPos;
        this.gameObject.SetActive(true);
    }

    private void InitBezierCurve()
    {
        fCurTime = 0f;
        BezierPos[0] = StartPos;        

        // Inner points take a random absolute x but copy the y of the start and goal, so the curve
        // leaves the start and reaches the goal moving horizontally.
        BezierPos[1].x = Random.Range(-150f, 150f);
        BezierPos[1].y = StartPos.y;

        BezierPos[2].x = Random.Range(-50f, 50f);
        BezierPos[2].y = GoalPos.y;

        BezierPos[3] = GoalPos;
    }

    /// <summary>
    /// Evaluates the curve as a·t³ + b·t² + c·t + P0. Because a+b+c equals P3−P0, t=0 gives P0 and
    /// t=1 gives exactly P3.
    /// </summary>
    private Vector2 PointOnCubicBezier(Vector2[] cp, float t)
    {
        float ax, bx, cx;
        float ay, by, cy;
        float tsq, tcube;
        Vector2 result = Vector2.zero;

        cx = 3.0f * (cp[1].x - cp[0].x);
        bx = 3.0f * (cp[2].x - cp[1].x) - cx;
        ax = cp[3].x - cp[0].x - cx - bx;

        cy = 3.0f * (cp[1].y - cp[0].y);
        by = 3.0f * (cp[2].y - cp[1].y) - cy;
        ay = cp[3].y - cp[0].y - cy - by;

        tsq = t * t;
        tcube = tsq * t;

        result.x = (ax * tcube) + (bx * tsq) + (cx * t) + cp[0].x;
        result.y = (ay * tcube) + (by * tsq) + (cy * t) + cp[0].y;

        return result;
    }

    /// <summary>
    /// Straight interpolation from P0 to P3 that ignores the middle points. If P0 equals P3, the
    /// normalized zero vector keeps the result at P0 for every t.
    /// </summary>
    private Vector2 PointOnPercent(Vector2[] cp, float t)
    {
        float fDist = 0f;
        Vector2 vLine = cp[3] - cp[0];
        fDist = vLine.magnitude * t;
        vLine.Normalize();

        return cp[0] + vLine * fDist;
    }

    void Update()
    {
        if (bMove)
        {
            fCurTime += Time.deltaTime;
            float fPercent = fCurTime / MAX_MOVE_TIME;
            if (fPercent < 1f)
            {
                if (Type == EFarmEffect.Water)
                {
                    transform.localPosition = PointOnPercent(BezierPos, fPercent);
                }
                else
                {
                    transform.localPosition = PointOnCubicBezier(BezierPos, fPercent);
                }
            }
            else
            {
                // At t ≥ 1 the icon is snapped onto the goal before Clear hides it, so a long last
                // frame never leaves it short or past the goal.
                if (Type == EFarmEffect.Water)
                {
                    transform.localPosition = PointOnPercent(BezierPos, 1f);
                }
                else
                {
                    transform.localPosition = PointOnCubicBezier(BezierPos, 1f);
                }

                Clear();
            }
        }
    }

    private void Clear()
    {
        bMove = false;
        bActive = false;
        this.gameObject.SetActive(false);
    }
}

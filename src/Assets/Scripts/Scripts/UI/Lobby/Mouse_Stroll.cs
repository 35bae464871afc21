/*
 * A lobby mouse that strolls along the y = 0 line and picks weighted random activities (walk,
 * sleep, eat, play) with a random model and costume. Init and PrepareRestart draw a mouse from
 * MouseManager, then start the activity cycle. StartMiniGame takes over movement: the mouse walks
 * to MinX and then bounces between MinX and -MinX at speed 150. EndMiniGame sends it off past the
 * left edge at speed 600. IsColliding lets other code test horizontal overlap with a position.
 */
using UnityEngine;
using System.Collections.Generic;

public class Mouse_Stroll : MonoBehaviour {
    public enum EAIState
    {
        Ready = 0,
        Move = 1,         
        Sleep = 2,
        Eat = 3,
        Play = 4,
        MiniGame = 5,
        End = 6
    }

    private EAIState EState;
    private GameObject MovingObj = null;
    [SerializeField]
    private UI_SpriteAni    MouseSprite = null;

    private float fDoingTime;
    /// <summary>
    /// Replaced in Awake with a range scaled to the screen's aspect ratio.
    /// </summary>
    private float MinX = -300;
    private float MaxX = 300;
    private Vector3 vStart = Vector3.zero;
    private Vector3 vGoal = Vector3.zero;
    [SerializeField]
    private float fWalkSpeed = 100;

    /// <summary>
    /// Weights out of 1000 for RandomNextState; Play gets the remainder, 200 with these defaults.
    /// </summary>
    [SerializeField]
    private int MoveLikeValue = 400;
    [SerializeField]
    private int SleepLikeValue = 200;
    [SerializeField]
    private int EatLikeValue = 200;
    [SerializeField]
    private int PlayLikeValue = 200;

   
    void Awake()
    {
        if(null == MovingObj)
        {
            MovingObj = MouseSprite.gameObject;
        }

        float fOffsetX = 0.41665f * ((1280f / Screen.height) * Screen.width);
        MinX = -fOffsetX;
        MaxX = fOffsetX;
    }

    public void Init()
    {
        if (null == MovingObj)
        {
            MovingObj = MouseSprite.gameObject;
        }

        //Random Select from Mouse Manager!
        ChangeRandomModel();

        RandomPlayMode();
    }

    public void RandomPlayMode()
    {
        transform.localRotation = Quaternion.identity;
        // Only x is randomized; all movement in this class keeps y at 0.
        MovingObj.transform.localPosition = new Vector3(Random.Range(MinX, MaxX), 0, 0);
        RandomNextState();
    }
    
    public bool IsColliding(Vector3 _ObjPos)
    {
        // Only the x distance counts: a gap strictly inside (-50, 50) is a hit, so exactly 50 is
        // not.
        float fOffset = _ObjPos.x - MovingObj.transform.localPosition.x;
        if (-50f < fOffset && 50f > fOffset)
            return true;

        return false;
    }

	// Update is called once per frame
	void Update () {
        switch (EState)
        {
            case EAIState.Move:
                Update_Move();
                break;
            case EAIState.Eat:
                Update_Eat();
                break;
            case EAIState.Play:
                Update_Play();
                break;
            case EAIState.Sleep:
                Update_Sleep();
                break;
            case EAIState.MiniGame:
                Update_MiniGame();
                break;
            case EAIState.End:
                Update_End();
            break;
        }
	}
    
    /// <summary>
    /// Move reads this each frame, so a change takes effect on the next step.
    /// </summary>
    public void ChangeWalkSpeed(float fSpeed)
    {
        fWalkSpeed = fSpeed;
    }

    public void PrepareRestart()
    {
        // Also resets the walk speed to 100, undoing the mini-game speeds.
        ChangeRandomModel();
        Check_ReadyToMove();
    }
    
    public void StartMiniGame()
    {
        vStart = MovingObj.transform.localPosition;
        // First leg goes to the left edge; Update_MiniGame then mirrors the goal each time it is
        // reached.
        vGoal.x = MinX;
        vGoal.y = 0;
        vGoal.z = 0;

        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);
        MovingObj.transform.localRotation = Quaternion.Euler(0, (vGoal.x > vStart.x) ? 180 : 0, 0);
        EState = EAIState.MiniGame;

        ChangeWalkSpeed(150);
    }

    public void EndMiniGame()
    {
        ChangeWalkSpeed(600);
        EState = EAIState.End;
        vStart = MovingObj.transform.localPosition;
        // 300 units past the left edge of the stroll range.
        vGoal.x = MinX - 300;
        vGoal.y = 0;
        vGoal.z = 0;

        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);
        MovingObj.transform.localRotation = Quaternion.Euler(0, (vGoal.x > vStart.x) ? 180 : 0, 0);
    }

    void Update_MiniGame()
    {
        if(Move() == false)
        {
            vStart = MovingObj.transform.localPosition;
            // Mirrors the goal across x = 0, e.g. from MinX = -948 to 948, which gives a
            // back-and-forth walk.
            vGoal.x = -vGoal.x;
            vGoal.y = 0;
            vGoal.z = 0;

            MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);
            MovingObj.transform.localRotation = Quaternion.Euler(0, (vGoal.x > vStart.x) ? 180 : 0, 0);
        }
    }

    void Update_Move()
    {
        if(Move() == false)
        {
            RandomNextState();
        }
    }

    void Update_Eat()
    {
        fDoingTime -= Time.deltaTime;
        if(fDoingTime < 0)
        {
            RandomNextState();
        }
    }
    void Update_Play()
    {
        fDoingTime -= Time.deltaTime;
        if (fDoingTime < 0)
        {
            RandomNextState();
        }
    }
    void Update_Sleep()
    {
        fDoingTime -= Time.deltaTime;
        if (fDoingTime < 0)
        {
            RandomNextState();
        }
    }

    void Update_End()
    {
        // After arrival Move keeps returning false and the mouse stays at the goal until another
        // call changes the state.
        Move();
    }

    void ChangeRandomModel()
    {
        Mouse CurrMouseObj = MonoSingleton<MouseManager>.instance.GetRandomMouseObj();
        List<GDS_ClientDefine.GDS_ShopCloset> lstGDSClosetRow;
        // If the mouse type has no closet rows, the sprite keeps its current look, but the speed
        // is still reset below.
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(CurrMouseObj.GetMouseType(), out lstGDSClosetRow))
        {
            int Index = Random.Range(0, lstGDSClosetRow.Count);
            MouseSprite.Initialize(CurrMouseObj.GetMouseType(), lstGDSClosetRow[Index].Costume, 1);
        }

        ChangeWalkSpeed(100);
    }

    bool Move()
    {
        float fDistance = Time.deltaTime * fWalkSpeed;

        float fLength = Vector3.Distance(vGoal, MovingObj.transform.localPosition);
        // Snaps onto vGoal when less than one step remains. Unlike the costume-book mouse, no
        // depth is updated here.
        if (fLength < fDistance)
        {
            MovingObj.transform.localPosition = vGoal;
            return false;
        }
        else
        {
            Vector3 vDir = (vGoal - MovingObj.transform.localPosition).normalized;
            Vector3 vResult = MovingObj.transform.localPosition + (vDir * fDistance);
            MovingObj.transform.localPosition = vResult;
        }
        return true;
    }

    public void RandomNextState()
    {
        int iValue = Random.Range(0, 1000);
        // Default weights give walk below 400, sleep below 600, eat below 800, and play for 800 to
        // 999.
        if (iValue < MoveLikeValue)
        {
            Check_ReadyToMove();
        }
        else if(iValue < MoveLikeValue + SleepLikeValue)
        {
            Check_Sleep();
        }
        else if (iValue < MoveLikeValue + SleepLikeValue + EatLikeValue)
        {
            Check_Eat();
        }
        else
        {
            Check_Play();
        }
    }

    void Check_ReadyToMove(bool bReturn = false)
    {   
        vStart = MovingObj.transform.localPosition;
        vGoal.x = Random.Range(MinX, MaxX);
        vGoal.y = 0;
        vGoal.z = 0;

        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_FloorWalk, 0.2f);        
        // Yaw 180 faces right when the goal is to the right of the start.
        MovingObj.transform.localRotation = Quaternion.Euler(0, (vGoal.x > vStart.x) ? 180 : 0, 0);
        EState = EAIState.Move;
    }

    void Check_Eat()
    {
        // Each of Eat, Sleep and Play lasts a random 3 to 6 seconds before a new draw.
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Eat, 0.2f);
        EState = EAIState.Eat;
    }

    void Check_Sleep()
    {
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Sleep, 0.2f);
        EState = EAIState.Sleep;
    }

    void Check_Play()
    {
        fDoingTime = Random.Range(3f, 6f);
        MouseSprite.ChangeAniSprite(EMouseAnimation.Mouse_Animation_Play, 0.2f);
        EState = EAIState.Play;
    }
}

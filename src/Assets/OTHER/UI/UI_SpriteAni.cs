/*
 * Flipbook-animates a UISprite. Initialize loads the costume atlas and builds numbered frame-name
 * arrays for each mouse animation. ChangeAniSprite picks which array and frame interval to use.
 * Update then swaps in the next frame name each time the interval has elapsed, unless the
 * animation is held.
 */
using UnityEngine;

public class UI_SpriteAni : MonoBehaviour {

	private const float Default_FramerateTime = 0.2f;

	private UISprite AniSprite;
	private float		FramerateTime = Default_FramerateTime;

	private EMouseAnimation _eAniType;

	private bool	Hold;
	private int		m_iIndex;
	/// <summary>
	/// Time gathered since the last frame swap, in seconds.
	/// </summary>
	private float	_fCurTime;

	/// <summary>
	/// Reapplied after every frame because MakePixelPerfect resizes the transform to the sprite's
	/// native size.
	/// </summary>
	private Vector3	m_vSize = Vector3.one;

	private string[]	Walk;
	private string[]	Run;
	private string[]	Special;
	private string[]	FloorWalk;
	private string[]	Play;
	private string[]	Sleep;
	private string[]	Eat;

	void Awake()
	{
		AniSprite = gameObject.GetComponent<UISprite>();
	}

	public	void	ChangeObjectDepth(int iDepth)
	{
		AniSprite.depth = iDepth;	
	}

	/// <summary>
	/// The frame index is left as is. The next frame comes from the old position in the new array,
	/// and it wraps to 0 if that position is out of range.
	/// </summary>
	public	void	ChangeAniSprite(EMouseAnimation eAni, float fFramerate = Default_FramerateTime)
	{
		_eAniType		= eAni;
		FramerateTime	= fFramerate;
	}

	public	void	HoldAnimation(bool bHold)
	{
		Hold = bHold;
	}

	// Update is called once per frame
	void 	Update () 
	{
		if(AniSprite == null)	return;
		if(Hold)				return;

		_fCurTime += Time.deltaTime;
		// With the default 0.2, frames change about five times per second. Time past the interval
		// is dropped, not carried over, because the counter is set back to zero.
		if(FramerateTime > _fCurTime)		return;

		_fCurTime = 0f;

		switch(_eAniType)
		{
		case EMouseAnimation.Mouse_Animation_Walk:
			PlaySpriteAni(Walk);
			break;
		case EMouseAnimation.Mouse_Animation_Run:
			PlaySpriteAni(Run);
			break;
		case EMouseAnimation.Mouse_Animation_Special:
			PlaySpriteAni(Special);
			break;
		case EMouseAnimation.Mouse_Animation_FloorWalk:
			PlaySpriteAni(FloorWalk);
			break;
		case EMouseAnimation.Mouse_Animation_Play:
			PlaySpriteAni(Play);
			break;
		case EMouseAnimation.Mouse_Animation_Sleep:
			PlaySpriteAni(Sleep);
			break;
		case EMouseAnimation.Mouse_Animation_Eat:
			PlaySpriteAni(Eat);
			break;
		default:
			break;
		}

	}

	private	void	PlaySpriteAni(string[] SpriteAniName)
	{
		if(SpriteAniName == null)	return;
		
		// The index wraps only when the next frame is drawn. For a 4-frame array, index 4 becomes
		// 0, so the sequence loops 0,1,2,3,0.
		m_iIndex 					= m_iIndex < SpriteAniName.Length ? m_iIndex : 0;
		AniSprite.spriteName		= SpriteAniName[m_iIndex];
		AniSprite.MakePixelPerfect();
		transform.localScale		= m_vSize;
		
		m_iIndex++;
	}

	/// <summary>
	/// On a missing atlas it returns before the frame arrays are built, so earlier arrays, if any,
	/// stay in place.
	/// </summary>
	public	void	Initialize(GDE_Mouse_Type eMouseType, int iCostume, float _fSize = 1f)
	{
		m_vSize = new Vector3(_fSize, _fSize, 1f);

		UIAtlas TargetAtlas = GameData.GetInstance().GetCostumeAtlas(eMouseType, iCostume);
		if(null == TargetAtlas)
		{
			Debug.LogError(string.Format("Can not fine Atlas ({0}, {1})", eMouseType, iCostume));
			return;
		}

		// Update can run before Awake has fetched the sprite, so it is looked up again here.
		if(AniSprite == null)
		{
			AniSprite = gameObject.GetComponent<UISprite>();
		}
		AniSprite.atlas	= TargetAtlas;

		GDS_ClientDefine.GDS_MouseAnimation MouseAniData = GameData.GetInstance().GetMouseAnimationData(eMouseType, iCostume);
		if(null != MouseAniData)
		{
			MakeSpriteAniString(ref Walk, MouseAniData.AniName_Walk, MouseAniData.AniFrame_Walk);
			MakeSpriteAniString(ref Run, MouseAniData.AniName_Run, MouseAniData.AniFrame_Run);
			MakeSpriteAniString(ref Special, MouseAniData.AniName_Special, MouseAniData.AniFrame_Special);
			MakeSpriteAniString(ref FloorWalk, MouseAniData.AniName_FloorWalk, MouseAniData.AniFrame_FloorWalk);
			MakeSpriteAniString(ref Play, MouseAniData.AniName_Play, MouseAniData.AniFrame_Play);
			MakeSpriteAniString(ref Sleep, MouseAniData.AniName_Sleep, MouseAniData.AniFrame_Sleep);
			MakeSpriteAniString(ref Eat, MouseAniData.AniName_Eat, MouseAniData.AniFrame_Eat);
		}
	}

	/// <summary>
	/// Frame names are numbered from 1. For example, strAni "walk" with 3 frames gives walk_1,
	/// walk_2, walk_3.
	/// </summary>
	private	void	MakeSpriteAniString(ref string[] SpriteNames, string strAni, int iAniFame)
	{
		SpriteNames = new string[iAniFame];

		for(int iIdx = 0; iIdx < iAniFame; iIdx++)
		{
			SpriteNames.SetValue(string.Format("{0}_{1}", strAni, iIdx + 1), iIdx);
		}
	}
}

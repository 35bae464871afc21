/*
 * Places a draggable sprite for a bought stock item at a random spot in a ground band. The player
 * can drag it, and if it is released above the band it drops back to the band's top edge. Init
 * checks the purchase with MouseManager, picks the sprite from the item's mouse and stock types,
 * and re-randomises the position only when the item differs from the last one. OnEnable and
 * OnDisable hook and unhook the drag event, and the drag handler sets EState, which Update uses to
 * run holding or falling each frame. Sprite depth follows the negated y, so lower objects draw in
 * front.
 */
using UnityEngine;

public class Object_CostumeBook : MonoBehaviour 
{
	public enum EAIState {
		None,
		Hold,		
		Fall,		
		End
	};
	
	EAIState EState;
	
		
	/// <summary>
	/// These constants set the vertical band in local units. A y above MaxY counts as off the
	/// ground and triggers a fall on release.
	/// </summary>
	const float MinY = -529;	
	const float MaxY = -250;	
	public bool Active { get { return active; } }	
	private bool active;

	GameObject MovingObj;
	Vector3	vGoal = Vector3.zero;

	[SerializeField]
	private UISprite ObjSprite;
	[SerializeField]
	private UI_Interaction Interaction;

	private GDS_ClientDefine.GDS_Stock dbData;	
	bool bChangeType = false;

	float MinX = -300;		
	float MaxX = 300;
	void Awake()
	{
		if (MovingObj == null)
			MovingObj = ObjSprite.gameObject;

		// Scales the screen width as if the height were 1280, times 0.41665. On 1920x1080 this is
		// 0.41665 * (1280/1080 * 1920) ≈ 948, so x ranges over about ±948.
		float fHalfScreenWidth = 0.41665f * ((1280.0f / Screen.height) * Screen.width);
		MinX = -fHalfScreenWidth;
		MaxX = fHalfScreenWidth;
	}

	
	public void Init(GDS_ClientDefine.GDS_Stock _dbData)
	{		
		if (MovingObj == null)
			MovingObj = ObjSprite.gameObject;
		
		// An item missing from the bought stock hides the object and leaves dbData and the
		// position unchanged.
		if(null == MonoSingleton<MouseManager>.instance.FindStockBoughtData(_dbData.ID))
		{
			gameObject.SetActive(false);
			return;
		}

		// When the same record is passed again, bChangeType stays false and RandomPlayMode keeps
		// the current position.
		if (dbData != _dbData) {
			bChangeType = true;		
		} else {
			bChangeType = false;		
		}
		dbData = _dbData;
		
		InitSprite();
		
		gameObject.SetActive(true);
		active = true;		

		RandomPlayMode();
	}

	void InitSprite()  
	{
		string strSpriteName = string.Empty;
		// Each mouse type maps to one sprite pair. Farm stock uses FoodFarm_N, and any other stock
		// type uses Landmark_N+1. A mouse type not listed leaves the name empty.
		switch(dbData.MouseType) {
		case GDE_Mouse_Type.GDE_Mouse_Tui:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_0" : "Landmark_1");
			break;		
		case GDE_Mouse_Type.GDE_Mouse_Rui:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_1" : "Landmark_2");
			break;		
		case GDE_Mouse_Type.GDE_Mouse_Squirrel:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_2" : "Landmark_3");
			break;		

		
		case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_3" : "Landmark_4");
			break;
		case GDE_Mouse_Type.GDE_Mouse_GuineaPig:
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_4" : "Landmark_5");
			break;
		case GDE_Mouse_Type.GDE_Mouse_Mice:
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_5" : "Landmark_6");
			break;
		case GDE_Mouse_Type.GDE_Mouse_DwarfHamster:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_6" : "Landmark_7");			
			break;
		case GDE_Mouse_Type.GDE_Mouse_Roboroboski:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_7" : "Landmark_8");			
			break;
		case GDE_Mouse_Type.GDE_Mouse_Hedgehog:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_8" : "Landmark_9");
			break;
		case GDE_Mouse_Type.GDE_Mouse_Gerbil:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_9" : "Landmark_10");
			break;
		case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_10" : "Landmark_11");
			break;
		case GDE_Mouse_Type.GDE_Mouse_Rabbit:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_11" : "Landmark_12");			
			break;	
		case GDE_Mouse_Type.GDE_Mouse_Rat:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_12" : "Landmark_13");			
			break;	
		case GDE_Mouse_Type.GDE_Mouse_Chinchilla:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_13" : "Landmark_14");			
			break;	
		case GDE_Mouse_Type.GDE_Mouse_Capybara:			
			strSpriteName = (dbData.StockType == GDE_Stock_Type.GDE_Stock_Farm ? "FoodFarm_14" : "Landmark_15");			
			break;	
		}

		ObjSprite.spriteName = strSpriteName;
		// The collider is resized after MakePixelPerfect so the drag area matches the new sprite
		// size.
		ObjSprite.MakePixelPerfect();
		ObjSprite.ResizeCollider();
	}
	
	
	public void RandomPlayMode()
	{
		if (!bChangeType) 	
			return;	

		transform.localRotation = Quaternion.identity;
		MovingObj.transform.localPosition = new Vector3(Random.Range(MinX, MaxX), Random.Range(MinY, MaxY), 0.0f);
		// Depth is the negated y. A sprite at y -500 gets depth 500 and draws over one at y -300
		// with depth 300.
		ObjSprite.depth = -(int)(MovingObj.transform.localPosition.y);
		bChangeType = false;
	}
	
	void OnEnable()
	{
		if (null != Interaction) {
			Interaction.Enable(true);
			ObjSprite.ResizeCollider();
			Interaction.EventInteraction_Drag += Interaction_Drag;	
		}
	}
	void OnDisable()
	{		
		if (null != Interaction) {
			Interaction.Enable(false);
			Interaction.EventInteraction_Drag -= Interaction_Drag;	
		}
		
		// Clearing active here lets callers see the object as free whenever it is disabled.
		active = false;
		gameObject.SetActive(false);
	}
	void Interaction_Drag(bool _bDrag)
	{				
		if (_bDrag) {
			// Pressing switches to Hold, and releasing decides between staying put and falling.
			EState = EAIState.Hold;
		} else {
			Check_Fall();
		}
	}
	
	void Update ()
	{
		switch(EState) {
		case EAIState.Hold:					Update_Hold();				break;			
		case EAIState.Fall:					Update_Fall();				break;			
		}
	}
	

	void Update_Hold()
	{
		// Depth 600 exceeds the largest ground depth (529, from MinY), so a held sprite draws
		// above all of them.
		ObjSprite.depth = 600;
	}

	
	void Update_Fall()
	{
		if (!Fall()) {
			ObjSprite.depth = -(int)MovingObj.transform.localPosition.y;
			EState = EAIState.None;
		}
	}
	
	/// <summary>
	/// Moves down 1000 local units per second, about 16.7 per frame at 60 fps. Fall returns false
	/// once y drops below the goal, so the sprite can end up to one step below MaxY.
	/// </summary>
	bool Fall()
	{
		float fMoveSpeed = 1000.0f;
		float fFall = Time.deltaTime * fMoveSpeed;
		
		MovingObj.transform.localPosition = MovingObj.transform.localPosition + (Vector3.down * fFall);
		if (MovingObj.transform.localPosition.y < vGoal.y) {		
			return false;
		}
		
		return true;
	}
	void Check_Fall()
	{		
		Vector3 vPos = MovingObj.transform.localPosition;
		// Released below MaxY, the sprite stays where it was dropped and gets its depth. Released
		// above, it falls straight down toward MaxY, keeping its x.
		if (vPos.y < MaxY) {			
			MovingObj.transform.localPosition = vPos;
			ObjSprite.depth = -(int)vPos.y;
			EState = EAIState.None;
			return;
		}
			
		vGoal = vPos;
		vGoal.y = MaxY;
		EState = EAIState.Fall;
	}
}

/*
 * Spawns and clears poo objects in the playground, either on the wheel widget or on the ground.
 * Update calls CreatePoo every POOTIME seconds, which asks MouseManager for a list of mice. It
 * puts a ground poo at each mouse in the play state and a wheel poo for each of the others, capped
 * by MAX_POO_COUNT. Poo objects come from one shared pool, reused by their Active flag, while
 * listWheelPoos and listGroundPoos track what is currently placed. Clearing starts from
 * CleanUpWheelPoo or the callback handed to ground poo. It places goal markers at the info
 * objects, calls TryMove on each poo with a staggered delay, and spawns a reward for gold poo.
 * While clearing runs, bCleanUp blocks new spawns and other clean-ups.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PooManager : MonoBehaviour {

	public int Costume { get { return m_iCostume; } }

	[SerializeField]
	private UISprite ImgPooInfomation;
	[SerializeField]
	private UI_Poo PooPrefab;
	List<UI_Poo> listWheelPoos = new List<UI_Poo>();
	List<UI_Poo> listGroundPoos = new List<UI_Poo>();

	[SerializeField]
	private UI_GoldPooReward GoldPooRewardPrefab;
	[SerializeField]
	private GameObject WheelWidget;
	GameObject Sprout_GoalPosObj;
	GameObject Poo_GoalPosObj;
	GameObject Seed_GoalPosObj;

	[SerializeField]
	private GameObject SproutInfoObj;
	[SerializeField]
	private GameObject PooInfoObj;
	[SerializeField]
	private GameObject SeedInfoObj;
	
	/// <summary>
	/// This cap counts wheel and ground poo together.
	/// </summary>
	int MAX_POO_COUNT = 30;	
	List<UI_Poo> listPooPool = new List<UI_Poo>();
	List<UI_GoldPooReward> listGoldPooRewardPool = new List<UI_GoldPooReward>();
	
	float POOTIME = 300f;
	float m_fCurTime;
	int m_iCostume;
	bool bCleanUp = false;
	/// <summary>
	/// Holds the list being cleared so OnEnable can restart the clean-up, because disabling the
	/// object stops its coroutines while bCleanUp stays set.
	/// </summary>
	List<UI_Poo> listCleanUpPoos;

	WaitForSeconds PooCleanUpTime_1 = new WaitForSeconds(0.1f);
	WaitForSeconds PooCleanUpTime_2 = new WaitForSeconds(0.05f);
	WaitForSeconds PooCleanUpTime_3 = new WaitForSeconds(0.025f);

	List<Mouse>	listMouseInToilet = new List<Mouse>();


	
	public void ChangeCostume(int iCostume)
	{
		// An unchanged costume costs nothing. Otherwise every pooled poo, placed or idle, takes
		// the new costume, and the info icon becomes Icon_Poo_<costume>.
		if (m_iCostume == iCostume) 
			return;
		
		m_iCostume = iCostume;

		for (int i = 0; i < listPooPool.Count; i++) {
			listPooPool[i].SetPooCostume(m_iCostume);
		}

		if (null != ImgPooInfomation) {
			ImgPooInfomation.spriteName = string.Format("Icon_Poo_{0}", m_iCostume);
			ImgPooInfomation.MakePixelPerfect();
		}
	}

	void Update () 
	{
		m_fCurTime += Time.deltaTime;
		// Subtracting rather than resetting keeps leftover time, so 300.5 s of accumulation leaves
		// 0.5 s toward the next spawn.
		if (POOTIME < m_fCurTime) {
			
			m_fCurTime -= POOTIME;
			CreatePoo();
		}
	}

	UI_Poo FindPoo()
	{
		for(int i=0; i<listPooPool.Count; i++) {
			if(!listPooPool[i].Active)
				return listPooPool[i];			
		}
		
		return null;
	}
	UI_GoldPooReward FindGoldPooReward()
	{
		for(int i=0; i<listGoldPooRewardPool.Count; i++) {
			if(!listGoldPooRewardPool[i].Active)
				return listGoldPooRewardPool[i];			
		}
		
		return null;
	}

	/// <summary>
	/// The markers are children of this object, moved onto the world positions of the info objects.
	/// Their local positions are therefore in this object's space, the same space that cleared poo
	/// and rewards are moved into.
	/// </summary>
	void ChangePoosGoalPos()
	{
		if (null == Poo_GoalPosObj) {
			Poo_GoalPosObj = NGUITools.AddChild(gameObject);
		}
		Poo_GoalPosObj.transform.position = PooInfoObj.transform.position;


		if (null == Sprout_GoalPosObj) {
			Sprout_GoalPosObj = NGUITools.AddChild(gameObject);
		}
		Sprout_GoalPosObj.transform.position = SproutInfoObj.transform.position;

		if (null == Seed_GoalPosObj) {
			Seed_GoalPosObj = NGUITools.AddChild(gameObject);
		}
		Seed_GoalPosObj.transform.position = SeedInfoObj.transform.position;
	}

	public Vector2 GetGoalPos()
	{		
		if (null != Poo_GoalPosObj) {
			return Poo_GoalPosObj.transform.localPosition;
		}
		
		return Vector2.zero;
	}

	public void CleanUpWheelPoo()
	{
		if (bCleanUp) return;
		bCleanUp = true;

		ChangePoosGoalPos();
		StartCoroutine(CleanUpPoos(listWheelPoos));
	}

	void OnEnable()
	{
		if (bCleanUp) {
			ChangePoosGoalPos();
			StartCoroutine(CleanUpPoos(listCleanUpPoos));
		}
	}

	/// <summary>
	/// Longer lists get shorter delays. Under 5 items each step waits 0.1 s, 5–14 waits 0.05 s, and
	/// 15 or more waits 0.025 s, so 20 poo take about 0.5 s.
	/// </summary>
	WaitForSeconds GetCleanUpTime(int _iCount)
	{
		if (5 > _iCount) {
			return PooCleanUpTime_1;
		} else 	if (15 > _iCount) {
			return PooCleanUpTime_2;
		}
	
		return PooCleanUpTime_3;
	}

	IEnumerator CleanUpPoos(List<UI_Poo> _list)
	{
		listCleanUpPoos = _list;
		for (int i = 0; i < _list.Count; i++) {
			yield return GetCleanUpTime(_list.Count);

			// Entries that are null or already inactive, such as a ground poo already sent moving,
			// still cost a delay but are skipped.
			if (null == _list[i] || !_list[i].Active) continue;

			Vector3 vPos = _list[i].transform.localPosition;
			// Reparenting to this object and then restoring the old local values keeps the same
			// coordinates that the markers and rewards use.
			_list[i].transform.parent = transform;
			_list[i].transform.localPosition = vPos;
			_list[i].TryMove();

			if (_list[i].IsGoldPoo) {
				CreateGoldPooReward(vPos);
			}
		}	

		yield return null;

		// The list is cleared one frame after the last poo, which empties listWheelPoos or
		// listGroundPoos. GetPoosCount then drops, and bCleanUp lifts only after the whole pass.
		_list.Clear();
		bCleanUp = false;
	}

	/// <summary>
	/// Handles one ground poo. It moves at once without a delay, leaves listGroundPoos, and the
	/// remaining ground poo get ChangePooState before all of them are cleared by the staggered
	/// coroutine.
	/// </summary>
	void CleanUpPoo(UI_Poo _poo)
	{
		if (bCleanUp) return;
		bCleanUp = true;

		ChangePoosGoalPos();
		_poo.TryMove();

		if (_poo.IsGoldPoo) {
			CreateGoldPooReward(_poo.transform.localPosition);
		}

		listGroundPoos.Remove(_poo);
		for (int i = 0; i < listGroundPoos.Count; i++) {
			if (null == listGroundPoos[i]) continue;
			listGroundPoos[i].ChangePooState();
		}

		StartCoroutine(CleanUpPoos(listGroundPoos));
	}

	public void CreatePoo()
	{
		// This returns only when the count is above the cap. At exactly the cap, the loop's own
		// check stops before any poo is added.
		if (MAX_POO_COUNT < GetPoosCount()) return;
		if (bCleanUp) return;


		if (MonoSingleton<MouseManager>.instance.GetMouseObjListFromProbability(100, ref listMouseInToilet)) {
			
			for (int i = 0; i < listMouseInToilet.Count; i++) {			
				if (MAX_POO_COUNT <= GetPoosCount()) break;
				if (EMouseBaseState.Mouse_State_Play == listMouseInToilet[i].GetMouseBaseState()) {					
					CreatePoo_OnGround(listMouseInToilet[i].GetMousePos());
				} else {
					CreatePoo_InWheel();
				}
			}
		}	
		// The shared list is emptied after each call so the next request starts fresh.
		listMouseInToilet.Clear();
	}

	
	/// <summary>
	/// Places _iCount poo, clamped so the total reaches at most MAX_POO_COUNT; with 28 placed, a
	/// request of 5 becomes 2. When wheel poo are allowed, the first Random.Range(1, _iCount) go on
	/// the wheel, with the upper bound excluded. For 5, that means 1 to 4 wheel poo, and the rest
	/// land at random x within the half width and y in [-550, -250].
	/// </summary>
	public void CreateRandomPoos(int _iCount)
	{
		float fHorizontalValue = 0.41665f * ((1280.0f / Screen.height) * Screen.width);

		if (MAX_POO_COUNT < (GetPoosCount() + _iCount)) {
			_iCount = MAX_POO_COUNT - GetPoosCount();
		}

		int iRandomCount = 0;

		if (GameData.GetInstance().CanPooOnWheel()) {
			iRandomCount = Random.Range(1, _iCount);
		} else {
			iRandomCount = 0;
		}


		Vector3 vPos = Vector3.zero;
		
		for (int i = 0; i < _iCount; i++) {
			
			if (i < iRandomCount) {								
				CreatePoo_InWheel();
			} else {		
				vPos.x = Random.Range(-fHorizontalValue, fHorizontalValue);
				vPos.y = Random.Range(-550f, -250f);										
				CreatePoo_OnGround(vPos);					
			}
		}
	}


	public int GetPoosCount()
	{
		return (listWheelPoos.Count + listGroundPoos.Count);
	}
	
	void CreatePoo_InWheel()
	{
		// The radius lies between -143 and -150 and scales a random offset in a unit square. Each
		// axis therefore lands within about ±150 local units of the wheel's origin.
		float fRadius = Random.Range(-143f, -150f);
		Vector3 _vStartPos = new Vector2(Random.Range(-1.0f, 1.0f), Random.Range(-1.0f, 1.0f));
		_vStartPos *= fRadius;

		UI_Poo _poo = FindPoo();
		if (null != _poo) {
			_poo.transform.parent = WheelWidget.transform;
		} else {
			_poo = (NGUITools.AddChild(WheelWidget, PooPrefab.gameObject)).GetComponent<UI_Poo>();
			listPooPool.Add(_poo);
		}
		
		_poo.transform.localPosition = _vStartPos;		
		_poo.transform.localRotation = Quaternion.AngleAxis(Random.Range(0f, 359f), Vector3.forward);
		_poo.transform.localScale = Vector3.one;
		// Wheel poo get no clean-up callback, since only ground poo carry CleanUpPoo.
		_poo.Init(true, m_iCostume, null);

		listWheelPoos.Add(_poo);
	}
	
	void CreatePoo_OnGround(Vector3 _vPooPos)
	{
		UI_Poo _objPoo = FindPoo();
		if (null != _objPoo) {
			_objPoo.transform.parent = transform;
		} else {
			_objPoo = (NGUITools.AddChild(this.gameObject, PooPrefab.gameObject)).GetComponent<UI_Poo>();	
			listPooPool.Add(_objPoo);
		}
		_objPoo.transform.localPosition = _vPooPos;				
		_objPoo.transform.localRotation = Quaternion.identity;
		_objPoo.transform.localScale = Vector3.one;		
		_objPoo.Init(false, m_iCostume, CleanUpPoo);

		listGroundPoos.Add(_objPoo);
	}

	void CreateGoldPooReward(Vector3 _vPooPos)
	{
		UI_GoldPooReward _ui = FindGoldPooReward();
		if (null != _ui) {
			_ui.transform.parent = transform;
		} else {
			_ui = (NGUITools.AddChild(this.gameObject, GoldPooRewardPrefab.gameObject)).GetComponent<UI_GoldPooReward>();	
			listGoldPooRewardPool.Add(_ui);
		}
		_ui.transform.localPosition = _vPooPos;				
		_ui.transform.localRotation = Quaternion.identity;
		_ui.transform.localScale = Vector3.one;		

		//playsound
		MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.farm_harvest);

		// Random.Range(0, 2) yields 0 or 1, which picks SunSeed or Sprout with even odds and aims
		// the reward at the matching marker. The markers exist because both clean-up paths call
		// ChangePoosGoalPos first.
		int _iRand = Random.Range(0, 2);
		if (0== _iRand) {			
			_ui.Init(CurrencyDataType.SunSeed, _vPooPos, Seed_GoalPosObj.transform.localPosition);
		} else {			
			_ui.Init(CurrencyDataType.Sprout, _vPooPos, Sprout_GoalPosObj.transform.localPosition);
		}
	}


}

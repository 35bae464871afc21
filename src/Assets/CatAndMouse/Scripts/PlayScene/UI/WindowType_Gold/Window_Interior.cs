/*
 * A shop window that lists closet costumes for one mouse type, or interior items, using a reusable
 * pool of ShopCell instances. SetParams reads a shop type and a type value, fills the cells
 * through Init_Closet or Init_Interior, and records dataCount and selectNum, the cell holding the
 * equipped item. When the parameter count is not two, it falls back to farm pots in the Farm
 * scene. OnProcess_Open scrolls the SpringPanel toward the selected cell. On close, a pending
 * background preview is reverted to the equipped costume.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;



public class Window_Interior : UIWindow {
    /// <summary>
    /// This class only reads and clears this flag, on close.
    /// </summary>
    public static bool EventInteriorPreview = false;

    [SerializeField]
    ShopCell CellObj;
    [SerializeField]
    UIGrid Align;
    [SerializeField]
    SpringPanel Panel;

    [SerializeField]
    GameObject RandomGacha;

    /// <summary>
    /// ParamVal holds the mouse or interior type as an int. dataCount is the number of data rows,
    /// and selectNum is the cell index of the equipped item.
    /// </summary>
    int ParamVal = 0;
    int dataCount = 0;
    int selectNum = 0;

    GDE_Shop_Type ShopType = GDE_Shop_Type.GDE_Shop_Closet;

    List<ShopCell> CellList = new List<ShopCell>();

    protected override WindowType GetWindowType() {
        return WindowType.interior;
    }

    protected override void Init() {
    }

    protected override IEnumerator OnProcess_Open() {
        Align.enabled = true;

        // Under five rows, the list stays at the top, -154. Otherwise each step moves 135 units.
        // Example: 10 rows with selectNum 5 gives 135*4-154 = 386, while selectNum 8 (fewer than
        // four rows after it) gives 135*6-154 = 656.
        if (dataCount < 5) {
            Panel.target.y = -154.0f;
            Panel.enabled = true;
        }
        else {
            if (selectNum < 2)
                Panel.target.y = -154.0f;
            else
                Panel.target.y = 135 * (dataCount - selectNum < 4 ? (selectNum - 2) : (selectNum - 1)) - 154.0f;

            Panel.enabled = true;
        }

        yield return null;
    }

    protected override IEnumerator OnProcess_Close() {
        if (EventInteriorPreview) {
            switch (ShopType) {
                case GDE_Shop_Type.GDE_Shop_Interior:
                    // Only the background type is reverted, by re-applying the equipped costume
                    // ID.
                    switch ((GDE_Interior_Type)ParamVal) {
                        case GDE_Interior_Type.GDE_Interior_BG:
                            MonoSingleton<MouseManager>.instance.TryInteriorCostume(GDE_Interior_Type.GDE_Interior_BG,
                                                                                    MonoSingleton<MouseManager>.instance.GetInteriorInfo(GDE_Interior_Type.GDE_Interior_BG).iCostum);
                            break;
                    }
                    break;
            }
            EventInteriorPreview = false;
        }

        yield return null;
    }

    protected override void SetParams(params int[] param) {
        if (param.Length == 2) {
            ShopType = (GDE_Shop_Type)param[0];
            ParamVal = param[1];

            switch (ShopType) {
                case GDE_Shop_Type.GDE_Shop_Closet:
                    {
                        Init_Closet((GDE_Mouse_Type)ParamVal);
                        MonoSingleton<UIManager>.instance.ActiveBackBtn(MonoSingleton<UIManager>.instance.Btn_Grow);
                        MonoSingleton<UIManager>.instance.CostumeBookActive(true, (GDE_Mouse_Type)ParamVal);
                    } break;

                case GDE_Shop_Type.GDE_Shop_Interior:
                    {
                        Init_Interior((GDE_Interior_Type)ParamVal);
                    } break;
            }
        } else if (MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Farm) {
            ShopType = GDE_Shop_Type.GDE_Shop_Interior;
            ParamVal = (int)GDE_Interior_Type.GDE_Interior_Farm_Pot;
            Init_Interior((GDE_Interior_Type)ParamVal);
        }
    }

    public override void Refresh() {
        // Replays the last type and value, rebuilding the cells from current data.
        SetParams((int)ShopType, ParamVal);
    }

    private void Init_Closet(GDE_Mouse_Type _eType) {
        MonoSingleton<UIManager>.instance.SetMenuInfo(_eType);

        List<GDS_ClientDefine.GDS_ShopCloset> dBDataMap;
        // If the type has no rows, the cells keep their previous contents.
        if (GameData.GetInstance().DB_ShopClosetDataMgr.TryGetValue(_eType, out dBDataMap)) {
            dataCount = dBDataMap.Count;
            MonoSingleton<UIManager>.instance.ActiveWindowLabel(string.Format("{0} ({1}/{2})", Localization.Get("Closet"), MonoSingleton<MouseManager>.instance.HasMouseCostumeCount(_eType), dataCount), true);

            bool isWheel = _eType == GDE_Mouse_Type.GDE_Wheel;

            // Non-wheel closets get an extra first cell initialised with null, so their rows sit
            // at index i + 1 while wheel rows start at 0.
            if (!isWheel) {
                if (0 < CellList.Count) {
                    CellList[0].Init((GDS_ClientDefine.GDS_ShopCloset)null);
                    CellList[0].gameObject.SetActive(true);
                }
                else {
                    ShopCell cell = Instantiate(CellObj) as ShopCell;
                    cell.transform.parent = this.transform;
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = Vector3.zero;

                    cell.Init((GDS_ClientDefine.GDS_ShopCloset)null);
                    CellList.Add(cell);
                }
            }

            int mouseCostumeId = MonoSingleton<MouseManager>.instance.GetMouseInfo(_eType).iCostum;
            selectNum = 0;
            for (int i = 0; i < dBDataMap.Count; i++) {
                // If several rows match the equipped costume, the last one wins.
                if (mouseCostumeId == dBDataMap[i].Costume) {
                    selectNum = isWheel ? i : i + 1;
                }

                if ((isWheel ? i : i + 1) < CellList.Count) {
                    CellList[isWheel ? i : i + 1].Init(dBDataMap[i]);
                    CellList[isWheel ? i : i + 1].gameObject.SetActive(true);
                }
                else {
                    ShopCell cell = Instantiate(CellObj) as ShopCell;
                    cell.transform.parent = this.transform;
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = Vector3.zero;

                    cell.Init(dBDataMap[i]);
                    CellList.Add(cell);
                }
            }

            // Surplus pooled cells are hidden, not destroyed, so later calls can reuse them.
            if ((isWheel ? dBDataMap.Count : dBDataMap.Count + 1) < CellList.Count) {
                for (int i = isWheel ? dBDataMap.Count : dBDataMap.Count + 1; i < CellList.Count; i++) {
                    CellList[i].gameObject.SetActive(false);
                }
            }
        }
    }

    private void Init_Interior(GDE_Interior_Type _eType) {
        MonoSingleton<UIManager>.instance.SetMenuInfo(_eType);

        List<GDS_ClientDefine.GDS_ShopInterior> dBDataMap;
        if (GameData.GetInstance().DB_ShopInteriorDataMgr.TryGetValue(_eType, out dBDataMap)) {
            dataCount = dBDataMap.Count;

            // In the Playground scene, the equipped costume comes from the mouse manager's
            // interior info, and in other scenes from the farm manager's current pot.
            int interiorCostumeId = (MonoSingleton<UIManager>.instance.GetGameScene() == EGameScene.Playground) ?
                                    MonoSingleton<MouseManager>.instance.GetInteriorInfo(_eType).iCostum :
                                    MonoSingleton<FarmManager>.instance.GetCurrntPotCostumeID(_eType);
            selectNum = 0;
            for (int i = 0; i < dBDataMap.Count; i++) {
                if (interiorCostumeId == dBDataMap[i].Costume) {
                    selectNum = i;
                }

                if (i < CellList.Count) {
                    CellList[i].Init(dBDataMap[i]);
                    CellList[i].gameObject.SetActive(true);
                }
                else {
                    ShopCell cell = Instantiate(CellObj) as ShopCell;
                    cell.transform.parent = this.transform;
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = Vector3.zero;

                    cell.Init(dBDataMap[i]);
                    CellList.Add(cell);
                }
            }

            // Hides pooled cells beyond the row count, as for closets.
            if (dBDataMap.Count < CellList.Count) {
                for (int i = dBDataMap.Count; i < CellList.Count; i++) {
                    CellList[i].gameObject.SetActive(false);
                }
            }
        }
    }
}

/*
 * Builds the grow window's cells and drives its gacha button. Init clones one more-games cell,
 * then one GrowCell per mouse type from the CellObj prefab, parents each under this window and
 * keeps the GrowCells in CellList. Opening the window places and shows the gacha object, refreshes
 * every cell, then enables the Align grid a frame later. Closing hides the gacha object again.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;


public class Window_Grow : UIWindow
{
    public GameObject MoregamesObj;
    [SerializeField]
    GrowCell CellObj;
    [SerializeField]
    UIGrid Align;

    //Random Gacha
    [SerializeField]
    GameObject RandomGacha;
    /// <summary>
    /// Stays null unless ShopGrowCell runs; Refresh destroys it and clears the field once
    /// ThreeFriends is true.
    /// </summary>
    GrowCell ShopCell = null;

    /// <summary>
    /// Holds the GrowCells in creation order; the more-games cell is not added, so Refresh never
    /// reaches it.
    /// </summary>
    List<GrowCell> CellList = new List<GrowCell>();

    protected override void Init()
    {
        MoreGamesCell();
        LoadGrowCell(GDE_Mouse_Type.GDE_Wheel, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Tui, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Rui, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Squirrel, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_GoldenHamster, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_GuineaPig, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Mice, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_DwarfHamster, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Roboroboski, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Hedgehog, true);

        //Three Friends
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Gerbil,           MonoSingleton<MouseManager>.instance.ThreeFriends);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel,   MonoSingleton<MouseManager>.instance.ThreeFriends);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Rabbit,           MonoSingleton<MouseManager>.instance.ThreeFriends);

        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Rat, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Chinchilla, true);
        LoadGrowCell(GDE_Mouse_Type.GDE_Mouse_Capybara, true);
    }

    public Vector3 GetGachaWorldPos()
    {
        // Returns the world-space position, unlike the local position set on open, so code working
        // in other transforms can use it directly.
        return RandomGacha.transform.position;
    }

    private void MoreGamesCell()
    {
        GameObject cell = Instantiate(MoregamesObj) as GameObject;
        cell.transform.parent = this.transform;
        // Setting transform.parent keeps the clone's world transform, so scale and position are
        // reset afterwards to put it at this window's origin at unit scale.
        cell.transform.localScale = Vector3.one;
        cell.transform.localPosition = Vector3.zero;
    }

    private void ShopGrowCell()
    {
        GrowCell cell = Instantiate(CellObj) as GrowCell;
        cell.Init_Shop();
        cell.transform.parent = this.transform;
        cell.transform.localScale = Vector3.one;
        cell.transform.localPosition = Vector3.zero;

        ShopCell = cell;
    }

    private void LoadGrowCell(GDE_Mouse_Type _eType, bool _bVisible = true)
    {
        GrowCell cell = Instantiate(CellObj) as GrowCell;
        cell.Init(_eType);
        
        cell.transform.parent = this.transform;
        cell.transform.localScale = Vector3.one;
        cell.transform.localPosition = Vector3.zero;
        CellList.Add(cell);
    }

    protected override WindowType GetWindowType()
    {
        return WindowType.grow;
    }

    protected override IEnumerator OnProcess_Open()
    {
        //Random Gacha
        RandomGacha.transform.localPosition = new Vector3(280, 327);
        // Each open puts the gacha object back at local (280, 327, 0), because the two-argument
        // Vector3 constructor sets z to zero, before showing it.
        RandomGacha.SetActive(true);

        // Cells are refreshed before the yield, so the grid that is enabled on the next frame
        // works with their current state.
        Refresh();
        yield return null;
        
        Align.enabled = true;
        yield return null;
    }
    
    protected override IEnumerator OnProcess_Close()
    {
        //Random Gacha
        RandomGacha.SetActive(false);
        yield return null;
    }

    public override void Refresh()
    {
        // The null check limits this to one run: after Destroy the field is cleared, so later
        // refreshes skip it.
        if (MonoSingleton<MouseManager>.instance.ThreeFriends && null != ShopCell)
        {
            Destroy(ShopCell.gameObject);
            ShopCell = null;
        }
        
        for (int i = 0; i < CellList.Count; ++i)
        {
            CellList[i].Refresh();
        }
    }

    public void OnGachaBtnEvent()
    {
        MonoSingleton<UIManager>.instance.TryOpenPopUp(PopUpBtnType.TwoBtn,
                                                        Localization.Get("Gacha_Costume"),
                                                        Localization.Get("Gacha_Explain"),
                                                        MonoSingleton<UIManager>.instance.PopUpMgr.OpenRandomCostume,
                                                        CurrencyDataType.SunSeed,
                                                        150,
                                                        0
                                                        );
    }
}

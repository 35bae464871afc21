/*
 * Shop window. The first time it is filled, it makes one ShopCell for each entry in the shop-etc
 * table and parents it under this window. After that, filling only refreshes those cells. The
 * UIGrid is turned on when the window opens.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_Shop : UIWindow
{
    [SerializeField]
    ShopCell CellObj;
    [SerializeField]
    UIGrid Align;

    List<ShopCell> CellList = new List<ShopCell>();

    protected override WindowType GetWindowType()
    {
        return WindowType.shop;
    }

    protected override void Init()
    {

    }

    protected override System.Collections.IEnumerator OnProcess_Open()
    {
        Align.enabled = true;
        yield return null;
    }

    protected override System.Collections.IEnumerator OnProcess_Close()
    {
        yield return null;
    }

    protected override void SetParams(params int[] param)
    {
        // The parameters are ignored, and every path leads to Init_Data.
        Init_Data();
    }

    public override void Refresh()
    {
        // Refresh goes through SetParams with no arguments.
        SetParams();
    }

    private void Init_Data()
    {
        // Cells are built only while the list is empty. Once any exist, the table is not read
        // again, and only the existing cells are refreshed.
        if (0 == CellList.Count)
        {
            foreach (GDS_ClientDefine.GDS_ShopEtc etcData in GameData.GetInstance().DB_ShopEtcMgr.DataList.Values)
            {
                ShopCell cell = Instantiate(CellObj) as ShopCell;
                // Assigning parent keeps the world transform, so scale and position are reset to
                // identity under the window afterwards.
                cell.transform.parent = this.transform;
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = Vector3.zero;

                cell.Init(etcData);
                CellList.Add(cell);
            }
        }
        else
        {
            for (int i = 0; i < CellList.Count; i++)
            {
                CellList[i].Refresh();
            }
        }
    }
}

/*
 * Stock window. It lists the stocks of one type, chosen by the first open parameter, and shows
 * only stocks whose mouse the player has at level 1 or above. Cells are pooled: Init_Data re-inits
 * existing cells in order, makes new ones when more are needed and hides the leftovers.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_Stock : UIWindow
{
    [SerializeField]
    StockCell CellObj;
    [SerializeField]
    UIGrid Align;

    GDE_Stock_Type StockType = GDE_Stock_Type.GDE_Stock_Farm;

    List<StockCell> CellList = new List<StockCell>();

    protected override WindowType GetWindowType()
    {
        return WindowType.stock;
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
        // With no arguments the type falls back to farm. Refresh keeps whatever type was last set.
        StockType = (0 < param.Length) ? (GDE_Stock_Type)param[0] : GDE_Stock_Type.GDE_Stock_Farm;
        Init_Data();
    }

    public override void Refresh()
    {
        Init_Data();
    }

    private void Init_Data()
    {
        // iCount counts the cells shown so far and is the index of the next cell to fill.
        int iCount = 0;

        List<GDS_ClientDefine.GDS_Stock> stockList;
        // If the type has no entry in the table, iCount stays 0 and the loop below hides every
        // cell.
        if (GameData.GetInstance().DB_StockDataMgr.TryGetValue(StockType, out stockList))
        {
            for (int i = 0; i < stockList.Count; ++i)
            {
                MouseInfo info = MonoSingleton<MouseManager>.instance.GetMouseInfo(stockList[i].MouseType);
                // Stocks with no mouse info or a level of 0 or less get no cell.
                if (null == info || 0 >= info.iLv)
                    continue;

                // For example, with 5 pooled cells and 3 qualifying stocks, cells 0 to 2 are
                // reused and cells 3 and 4 are hidden. A later pass with 6 qualifying stocks
                // reuses all 5 cells and instantiates one more.
                if (iCount < CellList.Count)
                {
                    CellList[iCount].gameObject.SetActive(true);
                }
                else
                {
                    StockCell cell = Instantiate(CellObj) as StockCell;
                    cell.transform.parent = this.transform;
                    cell.transform.localScale = Vector3.one;
                    cell.transform.localPosition = Vector3.zero;

                    CellList.Add(cell);
                }

                CellList[iCount].Init(stockList[i]);
                iCount++;
            }
        }

        // Cells from an earlier, longer list stay in the pool but are hidden.
        for (int i = iCount; i < CellList.Count; ++i)
        {
            CellList[i].gameObject.SetActive(false);
        }
    }
}

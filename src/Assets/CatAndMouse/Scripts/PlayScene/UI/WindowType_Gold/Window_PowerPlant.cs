/*
 * Shows one PowerPlantCell clone per power station in the Align grid. SetParams, and Refresh
 * through it, run Init_Data. The first call builds the cells, and later calls re-initialize the
 * same cells with fresh data. Opening enables the grid, and closing only yields a frame.
 */
using UnityEngine;
using System.Collections.Generic;

public class Window_PowerPlant : UIWindow
{
    [SerializeField]
    PowerPlantCell CellObj;
    [SerializeField]
    UIGrid Align;
    [SerializeField]
    SpringPanel Panel;

    List<PowerPlantCell> CellList = new List<PowerPlantCell>();

    protected override WindowType GetWindowType()
    {
        return WindowType.powerplant;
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

    /// <summary>
    /// Ignores its arguments, so Refresh can call it with none.
    /// </summary>
    protected override void SetParams(params int[] param)
    {
        Init_Data();
    }

    public override void Refresh()
    {
        SetParams();
    }

    private void Init_Data()
    {
        if (0 == CellList.Count)
        {
            // Keys run from 1 to the row count, so 3 rows give keys 1, 2 and 3; a key with no data
            // is skipped and gets no cell.
            int iPowerPlantCount = GameData.GetInstance().DB_PowerStationMgr.DataList.Count;
            for (int i = 0; i < iPowerPlantCount; ++i)
            {
                GDS_ClientDefine.GDS_PowerStation gpsData = GameData.GetInstance().GetPowerStationData(i + 1);
                if (null == gpsData)
                    continue;

                PowerPlantCell cell = Instantiate(CellObj) as PowerPlantCell;
                cell.transform.parent = this.transform;
                cell.transform.localScale = Vector3.one;
                cell.transform.localPosition = Vector3.zero;

                cell.Init(gpsData);
                CellList.Add(cell);
            }
        }
        else
        {
            // CellList[i] gets key i + 1; if that lookup returns null, an error is logged and the
            // cell keeps its old data.
            for (int i = 0; i < CellList.Count; i++)
            {
                GDS_ClientDefine.GDS_PowerStation gpsData = GameData.GetInstance().GetPowerStationData(i + 1);
                if (null == gpsData)
                    Debug.LogError(string.Format("GameData.GetInstance().GetPowerStationData({0}) is Null", i + 1));
                else
                    CellList[i].Init(gpsData);
            }
        }
    }
}

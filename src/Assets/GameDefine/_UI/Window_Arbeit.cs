/*
 * A window that lists part-time jobs. On the first refresh it creates one ArbeitCell per job table
 * entry under this transform, with IDs 1 to N. Later refreshes re-initialise the existing cells in
 * list order against those same IDs. Opening the window re-enables the grid so the cells are laid
 * out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class Window_Arbeit : UIWindow
{
	[SerializeField] 
	private ArbeitCell CellObj;
	[SerializeField]
	private UIGrid Align;
	[SerializeField]
	private SpringPanel Panel;

	private List<ArbeitCell> CellList = new List<ArbeitCell>();

	protected override WindowType GetWindowType()
	{
		return WindowType.arbeit;
	}

	protected override void Init()
	{

	}

	protected override IEnumerator OnProcess_Open()
	{
        Align.enabled = true;

        yield return null;
	}

	protected override IEnumerator OnProcess_Close()
	{
		yield return null;
	}

	/// <summary>
	/// Every refresh path goes through here, and the int params are ignored.
	/// </summary>
	protected override void SetParams(params int[] param)
	{
		Init_Data();
	}


	public override void Refresh()
	{
		SetParams();
	}

	void Init_Data()
	{
		// An empty list means the cells have not been built yet. Entries that return null are
		// skipped, so no cell is created for them.
		if (CellList.Count == 0)
		{ 
			int iCellCount = GameData.GetInstance().DB_ArbeitMgr.DataList.Count;

			for (int i = 0; i < iCellCount; ++i)
			{
				GDS_ClientDefine.GDS_Arbeit tempInfo = GameData.GetInstance().GetArbeitData(i + 1);
				if (tempInfo != null)
				{
					ArbeitCell ArbeitCell = GameObject.Instantiate(CellObj) as ArbeitCell;
					ArbeitCell.transform.parent = this.transform;
					ArbeitCell.transform.localScale = Vector3.one;
					ArbeitCell.transform.localPosition = Vector3.zero;
					ArbeitCell.Init(tempInfo);


                    CellList.Add(ArbeitCell);

				}
			}
		}
		else
		{
			// Reuse pass: cell i is refreshed with job ID i + 1, and a missing entry is logged
			// instead of updated.
			for (int i = 0; i < CellList.Count; ++i )
			{
				GDS_ClientDefine.GDS_Arbeit tempInfo = GameData.GetInstance().GetArbeitData(i + 1);
				if (tempInfo != null)
                {
                    CellList[i].Init(tempInfo);
					
				}
				else
					Debug.LogError( string.Format("GameData.GetInstance().GetPowerStationData({0}) is Null", i+1));
			}
		}

		
	}
}

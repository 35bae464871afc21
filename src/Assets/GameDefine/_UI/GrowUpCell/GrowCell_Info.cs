/*
 * Fills the name, power, level and icon labels of an upgrade row from a MouseInfo, or switches
 * them to a shop entry through Init_Shop, and greys them out through SetEnable.
 */
using UnityEngine;

public class GrowCell_Info : MonoBehaviour
{
	[SerializeField]
	private UILabel txt_Name;
	[SerializeField]
	private UILabel txt_Power;
	[SerializeField]
	private UILabel txt_Lv;
	[SerializeField]
	private UISprite Img;

    [SerializeField]
    private UISprite Img_Power;

	[SerializeField]
	private GameObject Btn_Replay;

	public void Init(MouseInfo _MouseInfo)
	{
		txt_Name.text = Localization.Get(GameDefine.GetMouseName(_MouseInfo.type, _MouseInfo.iCostum));

        // The percentage is 100 + iBuffVal × 0.1; an iBuffVal of 250 shows 125%.
        txt_Power.text = string.Format("{0}({1}%)", _MouseInfo.cPower.GetValString(), 100 + _MouseInfo.iBuffVal * 0.1);
		txt_Lv.text = string.Format("Lv.{0}", _MouseInfo.iLv);
		// The level label moves between two positions: here for a mouse row, and higher in
		// Init_Shop, where it holds the shop explanation.
		txt_Lv.transform.localPosition = new Vector3(-215, -25.54f, 0);
		Img.spriteName = GameDefine.GetMouseIconName(_MouseInfo.type, _MouseInfo.iCostum);

        Img_Power.spriteName = (_MouseInfo.type == GDE_Mouse_Type.GDE_Wheel) ? "Icon_finger" : "Icon_Clock";

		// Replay is offered only for non-Wheel mice that have reached level 1.
		Btn_Replay.SetActive((_MouseInfo.type != GDE_Mouse_Type.GDE_Wheel) && (0 < _MouseInfo.iLv));
	}

	public void Init_Shop()
	{
		Img.spriteName = "Shop_Friend";
		txt_Name.text = Localization.Get("Shop_Friend");
		txt_Lv.text = Localization.Get("Shop_Friend_Explain");
		txt_Lv.transform.localPosition = new Vector3(-215, 15, 0);
		txt_Power.gameObject.SetActive(false);
        Img_Power.gameObject.SetActive(false);

		Btn_Replay.SetActive(false);
	}

	/// <summary>
	/// Disabling hides the level and power labels and greys the icon and name.
	/// </summary>
	public void SetEnable(bool _bEnable)
	{

		if (_bEnable)
		{
			Img.color = Color.white;
			txt_Name.color = Color.white;
			txt_Lv.gameObject.SetActive(_bEnable);
			txt_Power.gameObject.SetActive(_bEnable);
		}
		else
		{
			Img.color = Color.gray;
			txt_Name.color = Color.gray;
			txt_Lv.gameObject.SetActive(_bEnable);
			txt_Power.gameObject.SetActive(_bEnable);
		}

		
	}
}

/*
 * Builds the menu root at y = -1000, inactive, and sets UIManager's menu fields by name: a
 * disabled slide tween with its on and off positions at y = -250 and y = -1000, the window label,
 * the back button, the tab group and the window list. Each WindowType value gets one window,
 * stored at the index of its numeric value, so the values must run from 0 without gaps or the
 * array store throws IndexOutOfRangeException. List and Grid are also used by the grow and job
 * window builders.
 */
using System;
using System.Reflection;
using UnityEngine;

// The menu that slides up: window label, back button, tabs and a window per WindowType.
public static class Menu
{
	public static void Create(GameObject _root, UIManager _uim)
	{
		GameObject menu = Build.Go(_root, "Menu", 0f, -1000f, false);
		Build.Set(_uim, "MenuObject", Build.Tween<TweenPosition>(menu));
		Build.Set(_uim, "MenuOnPos", new Vector3(0f, -250f, 0f));
		Build.Set(_uim, "MenuOffPos", new Vector3(0f, -1000f, 0f));
		Build.Set(_uim, "WindowLabel", Build.Label(menu, "Label"));

		GameObject back = Build.Go(menu, "Back", -341f, 330f, false);
		UI_BackBtn backBtn = Build.Add<UI_BackBtn>(back);
		Build.OnClick(back, backBtn, "OnBtnClick");
		Build.Set(_uim, "WindowBackBtn", backBtn);

		GameObject tabs = Build.Go(menu, "Tabs", false);
		UI_Tab[] tabList = new UI_Tab[3];
		for (int i = 0; i < tabList.Length; ++i)
			tabList[i] = Build.Auto(Build.Child<UI_Tab>(tabs, "Tab" + i));
		Build.Set(Build.Add<UI_TabGroup>(tabs), "Tabs", tabList);
		Build.Set(_uim, "WindowTabGroup", tabs.GetComponent<UI_TabGroup>());

		Array types = Enum.GetValues(typeof(WindowType));
		UIWindow[] windows = new UIWindow[types.Length];
		foreach (WindowType type in types)
			windows[(int)type] = Window(menu, type);
		Build.Set(_uim, "WindowList", windows);
	}

	static UIWindow Window(GameObject _menu, WindowType _eType)
	{
		switch (_eType)
		{
			case WindowType.grow:		return Grow.Create(_menu);
			case WindowType.interior:	return List<Window_Interior>(_menu, Cell("img_Use", "OnClickEvnet", "btn_Preview", "OnClickPreview"));
			case WindowType.shop:		return List<Window_Shop>(_menu, Cell("img_Use", "OnClickEvnet"));
			case WindowType.arbeit:		return Jobs.Arbeit(_menu);
			case WindowType.stock:		return Jobs.Stock(_menu);
			case WindowType.powerplant:	return Jobs.PowerPlant(_menu);
		}
		// A type without a case gets a bare Window_Option, which is inactive and not passed
		// through Auto.
		return Build.Child<Window_Option>(_menu, "Window_Option", false);
	}

	// a list window: its grid, spring panel and cell prefab
	public static W List<W>(GameObject _menu, MonoBehaviour _cell) where W : UIWindow
	{
		GameObject go = Build.Go(_menu, typeof(W).Name, false);
		W window = Build.Add<W>(go);
		Build.Set(window, "Align", Grid(go));
		// Only window types with a non-public instance field named Panel get a SpringPanel; for
		// any other type, Build.Set would throw.
		if (null != typeof(W).GetField("Panel", BindingFlags.Instance | BindingFlags.NonPublic))
			Build.Set(window, "Panel", Build.Add<SpringPanel>(go));
		Build.Set(window, "CellObj", _cell);
		return Build.Auto(window);
	}

	// the shop cell prefab, its buttons given as (part, callback) pairs
	static ShopCell Cell(params string[] _strButtons)
	{
		ShopCell cell = Build.Auto(Build.Add<ShopCell>(Build.Prefab("ShopCell")));
		// Arguments pair up as part name and callback, so Cell("img_Use", "OnClickEvnet") wires
		// one button. Each part is found among the children Auto created from field names, and an
		// odd argument count would read past the array end.
		for (int i = 0; i < _strButtons.Length; i += 2)
			Build.OnClick(Build.Find(cell.gameObject, _strButtons[i]), cell, _strButtons[i + 1]);
		return cell;
	}

	public static UIGrid Grid(GameObject _go)
	{
		UIGrid grid = Build.Add<UIGrid>(_go);
		grid.cellHeight = 135f;
		// The grid stays disabled with cells 135 apart, so it lays nothing out until something
		// enables it.
		grid.enabled = false;
		return grid;
	}
}

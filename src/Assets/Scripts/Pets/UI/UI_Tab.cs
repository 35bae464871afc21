/*
 * One tab button. It sets its label and focus marker, and on click passes itself to
 * eventTabInteraction so a group can tell which tab was pressed.
 */
using UnityEngine;
using System;

public class UI_Tab : MonoBehaviour {
	
    [SerializeField]
    UILabel Txt_TabName;
    [SerializeField]
    GameObject Obj_Focus;

    public Action<UI_Tab> eventTabInteraction;

    public void SetTabName(string _strName)
    {
        Txt_TabName.text = _strName;
    }

    public void SetTabFocus(bool bFocus)
    {
        Obj_Focus.SetActive(bFocus);
    }

    /////////////////////////////////////////////////////////////////////
    public void OnClick()
    {
        if (eventTabInteraction != null)
            eventTabInteraction(this);
    }
}

/*
 * A popup's button. Its label can be moved, re-pivoted, or set directly or through Localization,
 * and a click plays the button sound and then calls btnEvent, which PopUp.Start assigns.
 */
using UnityEngine;
using System;

public class PopUp_Btn : MonoBehaviour
{
    public Action btnEvent = null;
    [SerializeField] private UILabel    txtString;

    public void Pivot(UIWidget.Pivot _pivot)
    {
        if (null != txtString)
            txtString.pivot = _pivot;
    }

    public void SetStringLocalPos(Vector3 _vPos)
    {
        txtString.transform.localPosition = _vPos;
    }

    public void SetString(string _str)
    {
        if (null != txtString)
            txtString.text = _str;
    }

    public void SetLocalizeString(string _str)
    {
        if (null != txtString)
            txtString.text = Localization.Get(_str);
    }

    // UI에서 인식하는 클릭 이벤트.
    private void OnClick()
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.button);
        btnEvent();
    }
}

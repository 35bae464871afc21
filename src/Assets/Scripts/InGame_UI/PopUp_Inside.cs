/*
 * A simple in-place message box: it plays the popup sound, fills in the title and body, and shows
 * its own object. OnBtnEvent hides it again, and it is never added to the PopUpManager list.
 */
using UnityEngine;

public class PopUp_Inside : MonoBehaviour
{
    [SerializeField] private UILabel        txtTitle;
    [SerializeField] private UILabel        txtMain;

    public void StartInsidePopup(string _strTitle, string _strMsg)
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
        txtTitle.text = _strTitle;
        txtMain.text = _strMsg;
        this.gameObject.SetActive(true);
    }

    public void OnBtnEvent()
    {
        this.gameObject.SetActive(false);
    }
}

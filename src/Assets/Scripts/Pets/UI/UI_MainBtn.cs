/*
 * Clicking opens the inspector-set window type with no parameters.
 */
using UnityEngine;

public class UI_MainBtn : MonoBehaviour
{
    [SerializeField]
    WindowType GoWinType;

    public void OnClick()
    {
        MonoSingleton<UIManager>.instance.OpenMenu(GoWinType, new int[] { });
    }
}

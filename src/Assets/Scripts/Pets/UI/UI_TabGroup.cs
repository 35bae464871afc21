/*
 * Manages a fixed set of tabs. Awake subscribes to every tab's click. SetTabInfo shows one tab per
 * name and focuses one. A click moves the focus and raises the static eventTabCleck with the
 * index, but only when the selection changes.
 */
using UnityEngine;
using System;

public class UI_TabGroup : MonoBehaviour
{
    [SerializeField]
    UI_Tab[] Tabs;

    TabNum CurTab;
    public static Action<int> eventTabCleck;

    void Awake()
    {
        for (int i = 0; i < Tabs.Length; i++)
        {
            Tabs[i].eventTabInteraction += OnInteractionEvent;
        }
    }

    public void SetActive(bool bActive)
    {
        this.gameObject.SetActive(bActive);
    }

    public void SetTabInfo(string[] _strName, TabNum _iFocusTabIndex)
    {
        SetActive(true);

        // Extra names only log an error; the loop below ignores them.
        if (Tabs.Length < _strName.Length)
        {
            Debug.LogError("TabGroup TabInfo Error");
        }

        CurTab = _iFocusTabIndex;

        for (int i = 0; i < Tabs.Length; i++)
        {
            // Tabs beyond the name count are hidden, e.g. two names for four tabs show tabs 0 and
            // 1.
            bool bEnable = (i < _strName.Length);
            Tabs[i].gameObject.SetActive(bEnable);
            if (bEnable)
            {
                Tabs[i].SetTabName(_strName[i]);
                Tabs[i].SetTabFocus(i == (int)_iFocusTabIndex);
            }
        }
    }

    public void OnInteractionEvent(UI_Tab _Obj)
    {
        for (int i = 0; i < Tabs.Length; i++)
        {
            bool bObj = (Tabs[i] == _Obj);
            Tabs[i].SetTabFocus(bObj);
            if (bObj)
            {
                // Clicking the already-focused tab exits here without raising the event, and the
                // remaining tabs are not visited.
                if (i == (int)CurTab)
                    return;
                CurTab = (TabNum)i;

                if (eventTabCleck != null)
                    eventTabCleck(i);
            }
        }
    }
}

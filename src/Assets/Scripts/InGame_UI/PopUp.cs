/*
 * Base for NGUI popups. A subclass is spawned and given its text, then Init stores its Yes and No
 * callbacks, shows the right buttons, lets the subclass place its buttons and fill in details, and
 * adds the popup to the manager's CurPopUp list. Start wires the two PopUp_Btn children to
 * OnEvent_Yes and OnEvent_No, which run each stored callback once and then clear it. Each new
 * popup's panel depth is one above the current top popup, and End unregisters the popup and
 * destroys it.
 */
using UnityEngine;
using System;

public class PopUp : MonoBehaviour
{
    public PopUpType Type
    {
        get { return m_type; }
    }

    protected PopUpType m_type;

    private Action event_Yes = null;
    private Action event_No = null;    

    [SerializeField] public UILabel txtTitle;
    [SerializeField] public UILabel txtContents;
    [SerializeField] public PopUp_Btn btnYes;
    [SerializeField] public PopUp_Btn btnNo;

    UIPanel mainPanel;

    /// <summary>
    /// Returns 901 when no UIPanel was found, the same base depth that InitDetail gives the first
    /// popup.
    /// </summary>
    public int GetPanelDepth()
    {
        if (null != mainPanel)
            return mainPanel.depth;
        return 901;
    }

    private void Start()
    {
        if (null != btnYes)
            btnYes.btnEvent = OnEvent_Yes;
        if (null != btnNo)
            btnNo.btnEvent = OnEvent_No;
    }

    /// <summary>
    /// Registration happens after InitDetail because InitDetail reads the CurPopUp count to pick a
    /// depth; adding this popup first would make it stack on itself. _params are passed unchanged
    /// to the subclass InitDetail.
    /// </summary>
    public void Init(PopUpBtnType _eType, Action _Event_Yes, Action _Event_No, params int[] _params)
    {
        MonoSingleton<SoundManager>.instance.PlayFx(Sound_Fx.popup);
        event_Yes = _Event_Yes;
        event_No = _Event_No;

        switch (_eType)
        {
            case PopUpBtnType.OneBtn:
                btnNo.gameObject.SetActive(true);
                btnYes.gameObject.SetActive(false);
                break;
            case PopUpBtnType.TwoBtn:
                btnNo.gameObject.SetActive(true);
                btnYes.gameObject.SetActive(true);
                break;
            case PopUpBtnType.OneYesBtn:
                btnNo.gameObject.SetActive(false);
                btnYes.gameObject.SetActive(true);
                break;
        }
        InitBtnPos(_eType);
        InitDetail(_params);

        UIManager.instance.PopUpMgr.CurPopUp.Add(this);
    }

    public void SetText(string _strTitle, string _strContents)
    {
        if (null != txtTitle)
            txtTitle.text = _strTitle;
        if (null != txtContents)
            txtContents.text = _strContents;
    }

    public void SetLocalizeText(string _strTitle, string _strContents)
    {
        if (null != txtTitle)
            txtTitle.text = Localization.Get(_strTitle);
        if (null != txtContents)
            txtContents.text = Localization.Get(_strContents);
    }

    protected virtual void InitBtnPos(PopUpBtnType _eType) { }
    /// <summary>
    /// Depth is one above the top of the list: with popups at 901 and 902 open, this one gets 903;
    /// with none open it gets 901.
    /// </summary>
    protected virtual void InitDetail(params int[] _params) 
    {
        //depth 설정
        if (null == mainPanel)
            mainPanel = this.gameObject.GetComponent<UIPanel>();

        if (null != mainPanel)
        {
            int popUpCount = MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp.Count;
            if (0 == popUpCount)
                mainPanel.depth = 901;
            else
                mainPanel.depth = MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp[popUpCount - 1].GetPanelDepth() + 1;
        }
    }
    
    /// <summary>
    /// Runs the No callback before the Yes one and nulls each after calling it, so a second click
    /// runs nothing.
    /// </summary>
    protected virtual void OnEvent_Yes() 
    {
        // PopUp 상태랑 연관있던 Event는 제거.
        if (null != event_No)
        {
            event_No();
            event_No = null;
        }
        if (null != event_Yes)
        {
            event_Yes();
            event_Yes = null;
        }
    }

    public virtual void OnEvent_No() 
    {
        if (null != event_No)
        {
            event_No();
            event_No = null;
        }
    }

    public void End()
    {
        MonoSingleton<UIManager>.instance.PopUpMgr.CurPopUp.Remove(this);
        Destroy(this.gameObject);
    }
}

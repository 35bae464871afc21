/*
 * Shows hints for the first pending tutorial event, checked in order: wheel level-up, Tui
 * level-up, making friends, then meet_Rui. Awake hides all three hint elements, and Start turns on
 * only the ones that step uses. If no event is pending, the whole object is disabled. The public
 * methods let other code toggle each element separately.
 */
using UnityEngine;

public class UI_Tutorial : MonoBehaviour 
{
    [SerializeField] private UILabel TutorialGoal_Text;
    [SerializeField] private UISprite TutorialHelp_Img;
    [SerializeField] private UnityEngine.GameObject TutorialHelp_TAP_Obj;

	void Awake () 
    {
        TutorialHelp_Img.gameObject.SetActive(false);
        TutorialGoal_Text.gameObject.SetActive(false);
        TutorialHelp_TAP_Obj.SetActive(false);
    }

    void Start()
    {
        if( GameData.GetInstance().NeedEvent( EEvent.Tutorial_LevelUp_Wheel ) )
        {
            TutorialHelp_Img.gameObject.SetActive(true);
        }
        else if( GameData.GetInstance().NeedEvent( EEvent.Tutorial_LevelUp_Tui ) )
        {
            TutorialGoal_Text.gameObject.SetActive(true);
            // Condition_Goal is formatted with the localized mouse name and the target level, in
            // that order.
            TutorialGoal_Text.text = string.Format( Localization.Get( "Condition_Goal" )
                    , Localization.Get( GameDefine.GetMouseName( GDE_Mouse_Type.GDE_Wheel, 0 ) )
                    , GameData.GetInstance().constant_Tutorial_Make_Wheel_Lv );
            TutorialHelp_TAP_Obj.SetActive(true);
        }
        else if( GameData.GetInstance().NeedEvent( EEvent.Tutorial_Make_Friends ) )
        {
            TutorialGoal_Text.gameObject.SetActive(true);
            TutorialGoal_Text.text = string.Format( Localization.Get( "Condition_Goal" )
                    , Localization.Get( GameDefine.GetMouseName( GDE_Mouse_Type.GDE_Mouse_Tui, 0 ) )
                    , GameData.GetInstance().constant_Tutorial_Make_Tui_Lv );
        }
        else if( GameData.GetInstance().NeedEvent( EEvent.meet_Rui ) )
        {
            // The meet_Rui step shows only the Condition_Make_Friend text, set through the
            // Tutorial member of UIManager.
            MonoSingleton<UIManager>.instance.Tutorial.TutorialHelpText(Localization.Get("Condition_Make_Friend"));
        }
        else
        {
            gameObject.SetActive(false);
        }
    }

    void Update (){
        // Repositioned every frame while shown, so the image follows the current world position of
        // the menu_up button.
        if( TutorialHelp_Img.gameObject.activeSelf ){
            TutorialHelp_Img.transform.position = MonoSingleton<UIManager>.instance.GetBotBtnWorldPos( BotButton.menu_up );
        }
    }

    public void TutorialHelpImg(bool _bActive)
    {
        TutorialHelp_Img.gameObject.SetActive(_bActive);
    }

    /// <summary>
    /// This overload shows the label and sets its text; the bool overload below only toggles
    /// visibility and keeps the existing text.
    /// </summary>
    public void TutorialHelpText(string _strText)
    {
        TutorialGoal_Text.gameObject.SetActive(true);
        TutorialGoal_Text.text = _strText;
    }

    public void TutorialHelpText(bool _bActive)
    {
        TutorialGoal_Text.gameObject.SetActive(_bActive);
    }

    public void TutorialHelpTap(bool _bActive)
    {
        TutorialHelp_TAP_Obj.SetActive(_bActive);
    }
}

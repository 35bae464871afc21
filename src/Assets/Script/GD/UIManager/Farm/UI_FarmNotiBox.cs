/*
 * Updates the counter badge for water or manure: sprite, tint and an "x" count, using the poo icon
 * that matches PooManager's current costume.
 */
using UnityEngine;

/// <summary>
/// 파일명	:  UI_FarmNotiBox.cs
/// 내용		: 프론트 - 농장 우측상단 수분/분뇨 누적치 표시해주는 코드
/// </summary>
public class UI_FarmNotiBox : MonoBehaviour
{
    [SerializeField]
    private UISprite img_Noti = null;
    [SerializeField]
    private UILabel txt_Noti = null;

    private Color colorWater = new Color( 0.537f, 0.635f, 1.0f );
    private Color colorPoo   = new Color( 0.78f, 0.7f, 0.262f );

    private Vector3 imgScale = new Vector3( 2.0f, 2.0f, 1.0f );

    public void UpdateNotiBox( bool _bWater, int _iCount )
    {
        img_Noti.spriteName = _bWater ? "BgAcc_0" : string.Format( "Icon_Poo_{0}", MonoSingleton<UIManager>.instance.PooManager.Costume );
        // MakePixelPerfect resets the sprite to its native size, which is then doubled by
        // imgScale.
        img_Noti.MakePixelPerfect();
        img_Noti.transform.localScale = imgScale;
        txt_Noti.color      = _bWater ? colorWater : colorPoo;

        txt_Noti.text = string.Format( "x{0}", _iCount );

        // Only an empty manure count hides the box; a zero water count stays visible, and nothing
        // here reactivates it.
        if( !_bWater && _iCount == 0 )
        {
            gameObject.SetActive( false );
        }
    }

} // class UI_FarmNotiBox : Monobehaviour

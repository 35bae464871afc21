/*
 * Draws a web strand with a cocoon hanging from it. The spider calls SetHuntTarget, then DownWeb
 * while it descends and UpWeb while it climbs. The cocoon appears the first time the climbing
 * strand is at least a random depth long, and it follows the spider up until the strand gets
 * shorter than that depth. Clicking the cocoon runs ClickEvnet, which releases the target and
 * destroys this object.
 */
using UnityEngine;

public class UI_SpiderCocoon : MonoBehaviour {

	[SerializeField] UITexture WebObj;
	[SerializeField] Cocoon CocoonObj;

	int iHangingPos_Y;

	Mouse Target;

	TweenRotation IdleTween;

	void Start () {

		// Integer Random.Range excludes its maximum, so the hanging depth is 20 to 69.
		iHangingPos_Y = Random.Range ( 20,70 );
		CocoonObj.gameObject.SetActive( false );
		WebObj.height = 2;

		IdleTween = gameObject.GetComponent<TweenRotation>();

	}
	public void SetHuntTarget( Mouse _Target )
	{
		Target		 	        = _Target;
		Target.Cocoon(true);

		// A click on the cocoon is routed back here to ClickEvnet.
		CocoonObj.EventCocoon   = ClickEvnet;

	}

	public void DownWeb( int _iYSize )
	{
		WebObj.height	= Mathf.Clamp( _iYSize, 2, 1000 );
	}
	public void UpWeb( int _iYSize )
	{
		// Below the hanging depth, the web height is no longer updated. With depth 45, UpWeb(40)
		// leaves the strand at its last length.
		if ( _iYSize < iHangingPos_Y )
		{
			if( null != IdleTween && false == IdleTween.enabled )
			{
             	IdleTween.enabled = true;
			}
			return;
		}

		if( false == CocoonObj.gameObject.activeSelf )
		{
			CocoonObj.gameObject.SetActive ( true );
			Target.Appear ( false );
		}

		Vector3 SetPos	    = CocoonObj.transform.localPosition;
		// Keeps the cocoon near the strand's end. For example, a size of 120 puts it at y -110.
		SetPos.y		    = -( _iYSize ) + 10;
		CocoonObj.transform.localPosition	= SetPos;

		WebObj.height	    = Mathf.Clamp( _iYSize, 2, 1000 );
	}

	void ClickEvnet()
	{
		MonoSingleton<SoundManager>.instance.PlayFx ( Sound_Fx.mouse_bitten );

		Target.ForceChangePos ( CocoonObj.transform.position );
		Target.Cocoon(false);
		Target.Appear ( true );

		Destroy ( gameObject );
	}

}

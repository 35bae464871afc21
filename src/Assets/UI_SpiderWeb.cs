/*
 * Shows a web texture stretched across the UI width. SetStart fills it over about one second until
 * it reaches Do. In Do, CanDestroy calls SetEnd, which drains the fill back to zero and then marks
 * the web Destroy. Only after that does CanDestroy return true.
 */
using UnityEngine;

public class UI_SpiderWeb : MonoBehaviour {

	[SerializeField] UITexture img_Web;

	EObjectState eWebState;

	float fCurTime;

	void Start()
	{
		int Height	= 84;
		// Width is measured against a 1280 reference height, matching the spider's IdleX scale.
		int Width   = (int)( 1280.0f / Screen.height * Screen.width);

		img_Web.SetDimensions( Width, Height);
	}

	public EObjectState GetState()
	{
		return eWebState;
	}

	public bool CanStart()
	{
		// Starting here still returns false on this call.
		if( EObjectState.None == eWebState )
		{
			SetStart();
		}
		else if ( EObjectState.Do == eWebState )
		{
			return true;
		}

		return false;
	}

	public void SetStart()
	{
		eWebState	= EObjectState.Start;
		fCurTime	= 0;
	}

	public void SetEnd()
	{
		eWebState		= EObjectState.End;
	}

	public bool CanDestroy()
	{
		if( EObjectState.Do == eWebState )
		{
			SetEnd ();
		}
		else if( EObjectState.Destroy == eWebState )
		{
			return true;
		}

		return false;
	}

	void Update()
	{
		switch( eWebState )
		{
		case EObjectState.Start:	StartDrawWeb();	break;
		case EObjectState.Do:		break;
		case EObjectState.End:		EndDrawWeb();	break;
			
		}
		
	}

	void StartDrawWeb()
	{
		if( 1.0f < fCurTime )
		{
			eWebState = EObjectState.Do;
			return;
		}

		if( null != img_Web )
		{
			// The fill equals elapsed seconds and moves to Do only once past 1.0.
			fCurTime += Time.deltaTime;
			img_Web.fillAmount = fCurTime;
		}
	}

	void EndDrawWeb()
	{

		// The drain starts from the fill reached, so it takes about one second after a full
		// reveal.
		if( 0 < fCurTime && null != img_Web )
		{
			fCurTime -= Time.deltaTime;

			if( fCurTime < 0 )
			{
				fCurTime = 0;
			}
			img_Web.fillAmount = fCurTime;
		}
		else
		{
			eWebState		= EObjectState.Destroy;
		}
	}

}

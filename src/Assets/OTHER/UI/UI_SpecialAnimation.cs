/*
 * Plays one of two inspector-named clips on a serialized Animation for Special_Start or
 * Special_End; other values or a missing Animation do nothing.
 */
using UnityEngine;

public class UI_SpecialAnimation : MonoBehaviour {

	public enum ESpecialAniType
	{
		Special_Start,
		Special_End,
		Play_Start,
		Play_End,
	}

	[SerializeField]
	private Animation	SpecialAni;

	[SerializeField]
	private string		StartAnimation;
	[SerializeField]
	private string		EndAnimation;

	public void ActiveSpecialAni(ESpecialAniType eType)
	{
		if(SpecialAni == null)
			return;
		
		switch(eType)
		{
		case ESpecialAniType.Special_Start:
			SpecialAni.Play(StartAnimation);
			break;
		case ESpecialAniType.Special_End:
			SpecialAni.Play(EndAnimation);
			break;
		}
	}
}

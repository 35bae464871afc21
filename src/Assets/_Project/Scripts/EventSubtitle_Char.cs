/*
 * Shows a two-character talk portrait. The left character's face is picked from FaceTexture by the
 * Tui value, and the right one's texture is looked up by the Other value. Init sets the position,
 * tint, face and right texture in one call. ChangeTalkChar later slides the whole object between x
 * 0 and -150 with a TweenPosition that it fetches the first time it is needed, and it gives the
 * speaker the brighter tint.
 */
using UnityEngine;

public class EventSubtitle_Char : MonoBehaviour
{
	/// <summary>
	/// Each value is used directly as an index into FaceTexture, so that array needs at least four
	/// entries in this order.
	/// </summary>
	public enum Tui
	{
		Fright = 0,
		Happy = 1,
		Normal = 2,
		Shy = 3
	}

	/// <summary>
	/// None has no case in GetOtherTexture, so choosing it hides the right portrait.
	/// </summary>
	public enum Other
	{
		None = 0,
		Rui = 1,
		Bag = 2,
		Box = 3,
		DwarfHanster = 4,
		FlyingSquirrel = 5,
		Gerbil = 6,
		GoldenHanster = 7,
		GuineaPig = 8,
		Hedgehog = 9,
		Mice = 10,
		Rabbit = 11,
		Roboroboski = 12,
		Squirrel = 13,
		Rat = 14,
		Chinchilla = 15,
		Capybara = 16
	}

	[SerializeField]
	private Texture[] FaceTexture;

	[SerializeField]
	private UITexture Char_L;

	[SerializeField]
	private UITexture Char_L_Face;

	[SerializeField]
	private UITexture Char_R;

	private TweenPosition TalkTween;

	public void Init(bool _start_L, Tui _face, Other _other)
	{
		// When the left character is speaking the object sits at x 0; otherwise it sits at -150.
		// These are the same two end points that ChangeTalkChar tweens between.
		transform.localPosition = _start_L ? Vector3.zero : new Vector3(-150f, 0f, 0f);
		ChangeCharColor(_start_L);
		ChangeTuiFace(_face);
		ChangeOtherTexture(_other);
	}

	public void ChangeTuiFace(Tui _face)
	{
		Char_L_Face.mainTexture = FaceTexture[(int)_face];
	}

	public void ChangeOtherTexture(Other _changeTo)
	{
		Texture otherTexture = GetOtherTexture(_changeTo);
		if (null != otherTexture)
		{
			Char_R.gameObject.SetActive(true);
			Char_R.mainTexture = otherTexture;
			Char_R.MakePixelPerfect();
		}
		else
		{
			Char_R.gameObject.SetActive(false);
		}
	}

	public void ChangeTalkChar(bool _talk_L)
	{
		if (null == TalkTween)
		{
			TalkTween = gameObject.GetComponent<TweenPosition>();
		}
		// For example, switching to the left speaker tweens from -150 to 0. Resetting first makes
		// the tween start again from its from value.
		TalkTween.from.x = _talk_L ? -150 : 0;
		TalkTween.to.x = _talk_L ? 0 : -150;
		TalkTween.ResetToBeginning();
		TalkTween.PlayForward();
		ChangeCharColor(_talk_L);
	}

	private void ChangeCharColor(bool _talk_L)
	{
		// The speaker is drawn white and the listener gray, and the left face takes the same tint
		// as its body.
		Char_L.color = _talk_L ? Color.white : Color.gray;
		Char_L_Face.color = _talk_L ? Color.white : Color.gray;
		Char_R.color = _talk_L ? Color.gray : Color.white;
	}

	private Texture GetOtherTexture(Other _other)
	{
		string text = string.Empty;
		switch (_other)
		{
		case Other.Bag:
			text = "Talk_Bag_Body";
			break;
		case Other.Box:
			text = "Talk_Box_Body";
			break;
		case Other.DwarfHanster:
			text = "Talk_DwarfHamster_Body";
			break;
		case Other.FlyingSquirrel:
			text = "Talk_FlyingSquirrel_Body";
			break;
		case Other.Gerbil:
			text = "Talk_Gerbil_Body";
			break;
		case Other.GoldenHanster:
			text = "Talk_GoldenHamster_Body";
			break;
		case Other.GuineaPig:
			text = "Talk_GuineaPig_Body";
			break;
		case Other.Hedgehog:
			text = "Talk_Hedgehog_Body";
			break;
		case Other.Mice:
			text = "Talk_Mice_Body";
			break;
		case Other.Rabbit:
			text = "Talk_Rabbit_Body";
			break;
		case Other.Roboroboski:
			text = "Talk_Roboroboski_Body";
			break;
		case Other.Rui:
			text = "Talk_Rui_Body";
			break;
		case Other.Squirrel:
			text = "Talk_Squirrel_Body";
			break;
		case Other.Rat:
			text = "Talk_Rat_Body";
			break;
		case Other.Chinchilla:
			text = "Talk_Chinchilla_Body";
			break;
		case Other.Capybara:
			text = "Talk_Capybara_Body";
			break;
		}
		// An unmatched value, such as None, leaves text empty and returns null, which
		// ChangeOtherTexture treats as a signal to hide Char_R.
		return string.IsNullOrEmpty(text) ? null : GameData.GetInstance().GetSubtitleTexture(text);
	}
}

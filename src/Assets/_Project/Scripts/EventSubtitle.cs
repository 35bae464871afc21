/*
 * Plays one subtitle conversation, then destroys its own object. Init picks the speaker's face and
 * companion from a story event or a mouse type, then Play stores the key prefix and callback and
 * starts StartSubtitle. That coroutine shows the box and reads localized lines prefix+0, prefix+1
 * and so on until a key has no entry, switching the talking character when the speaker changes. It
 * then hides the box, runs the callback and destroys the object.
 */
using UnityEngine;
using System.Collections;

public class EventSubtitle : MonoBehaviour
{
	public enum EventOther
	{
		LevelUp_Wheel,
		BuyPowerStation,
		LevelUp_Tui,
		Cat_Appear,
		Bowl,
		BuyLandmark,
		BuyFarm,
		Arbeit,
		Make_Friends,
		Costume,
		Spider_Appear,
		Farmming
	}

	[SerializeField]
	private EventSubtitle_Char Char;

	[SerializeField]
	private CutSceneSubtitle SubtitleBox;

	private string m_strKey;
	private EventSubtitle_Char.Tui m_eFace = EventSubtitle_Char.Tui.Normal;
	private EventSubtitle_Char.Other m_eOther = EventSubtitle_Char.Other.None;

	private System.Action OnEventEnd;

	public void Init(EventOther _event, System.Action _action)
	{
		// Events not listed keep the Normal face and no companion.
		switch (_event)
		{
		case EventOther.Cat_Appear:
		case EventOther.Spider_Appear:
			m_eFace = EventSubtitle_Char.Tui.Fright;
			break;
		case EventOther.Bowl:
		case EventOther.Make_Friends:
			m_eFace = EventSubtitle_Char.Tui.Happy;
			break;
		case EventOther.Arbeit:
			m_eOther = EventSubtitle_Char.Other.Bag;
			break;
		case EventOther.Costume:
			m_eFace = EventSubtitle_Char.Tui.Shy;
			m_eOther = EventSubtitle_Char.Other.Box;
			break;
		}

		// Bowl, for example, gives the keys Subtitle_Bowl_0, Subtitle_Bowl_1 and onward.
		Play(string.Format("Subtitle_{0}_", _event), _action);
	}

	public void Init(GDE_Mouse_Type _type, System.Action _action)
	{
		m_eFace = EventSubtitle_Char.Tui.Happy;
		m_eOther = GetOther(_type);

		Play(string.Format("Subtitle_{0}_", _type), _action);
	}

	private void Play(string _strKey, System.Action _action)
	{
		m_strKey = _strKey;
		OnEventEnd = _action;

		Char.Init(true, m_eFace, m_eOther);
		StartCoroutine(StartSubtitle());
	}

	// Tui speaks the even lines, the other the odd ones
	IEnumerator StartSubtitle()
	{
		yield return null;

		yield return SubtitleBox.Appear();

		// Tracks the last value sent to ChangeTalkChar, so it is called only when the speaker
		// changes.
		bool bTalk_L = true;
		for (int i = 0; ; ++i)
		{
			string strKey = m_strKey + i;
			string strLine = Localization.Get(strKey);
			// Localization.Get returns the key itself when no entry exists, which ends the
			// conversation, so lines must be numbered from 0 with no gap.
			if (strLine == strKey)
				break;

			// With Other.None every line is Tui's; the even/odd split applies only when a
			// companion is shown.
			bool bTui = (EventSubtitle_Char.Other.None == m_eOther) || (0 == i % 2);
			if (bTui != bTalk_L)
			{
				bTalk_L = bTui;
				Char.ChangeTalkChar(bTalk_L);
			}

			yield return SubtitleBox.SubTitle(strLine);
		}

		yield return SubtitleBox.Disappear();

		if (null != OnEventEnd)
		{
			OnEventEnd();
		}
		// Cleared after running so the callback is neither held nor run again.
		OnEventEnd = null;

		Destroy(gameObject);
	}

	private EventSubtitle_Char.Other GetOther(GDE_Mouse_Type _type)
	{
		switch (_type)
		{
		case GDE_Mouse_Type.GDE_Mouse_Rui:			return EventSubtitle_Char.Other.Rui;
		case GDE_Mouse_Type.GDE_Mouse_Squirrel:		return EventSubtitle_Char.Other.Squirrel;
		case GDE_Mouse_Type.GDE_Mouse_GoldenHamster:	return EventSubtitle_Char.Other.GoldenHanster;
		case GDE_Mouse_Type.GDE_Mouse_GuineaPig:		return EventSubtitle_Char.Other.GuineaPig;
		case GDE_Mouse_Type.GDE_Mouse_Mice:			return EventSubtitle_Char.Other.Mice;
		case GDE_Mouse_Type.GDE_Mouse_DwarfHamster:	return EventSubtitle_Char.Other.DwarfHanster;
		case GDE_Mouse_Type.GDE_Mouse_Roboroboski:	return EventSubtitle_Char.Other.Roboroboski;
		case GDE_Mouse_Type.GDE_Mouse_Hedgehog:		return EventSubtitle_Char.Other.Hedgehog;
		case GDE_Mouse_Type.GDE_Mouse_Gerbil:			return EventSubtitle_Char.Other.Gerbil;
		case GDE_Mouse_Type.GDE_Mouse_FlyingSquirrel:	return EventSubtitle_Char.Other.FlyingSquirrel;
		case GDE_Mouse_Type.GDE_Mouse_Rabbit:			return EventSubtitle_Char.Other.Rabbit;
		case GDE_Mouse_Type.GDE_Mouse_Rat:			return EventSubtitle_Char.Other.Rat;
		case GDE_Mouse_Type.GDE_Mouse_Chinchilla:		return EventSubtitle_Char.Other.Chinchilla;
		case GDE_Mouse_Type.GDE_Mouse_Capybara:		return EventSubtitle_Char.Other.Capybara;
		}
		// Mouse types not listed get no companion, so all their lines go to Tui.
		return EventSubtitle_Char.Other.None;
	}
}

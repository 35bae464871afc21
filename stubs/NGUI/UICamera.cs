// Stand-in for NGUI's UICamera: the current touch, and the host's press, click and drag on an object.
using UnityEngine;

public class UICamera : MonoBehaviour
{
	public class MouseOrTouch
	{
		public Vector2 pos;
	}

	public static int currentTouchID = -1;

	static MouseOrTouch mTouch = new MouseOrTouch();

	// where the host's touches land (screen pixels); none: over the touched object
	public static Vector2? touchPos;

	public static MouseOrTouch GetTouch(int id) { return mTouch; }

	public static void Press(GameObject go, bool pressed)
	{
		TouchAt(go);
		go.SendMessage("OnPress", pressed, SendMessageOptions.DontRequireReceiver);
	}

	public static void Click(GameObject go)
	{
		TouchAt(go);
		go.SendMessage("OnClick", null, SendMessageOptions.DontRequireReceiver);
		UIButton button = go.GetComponent<UIButton>();
		if (button != null)
			EventDelegate.Execute(button.onClick);
	}

	// The touch moves on from where it was, as a finger does.
	public static void Drag(GameObject go, Vector2 delta)
	{
		mTouch.pos += delta;
		go.SendMessage("OnDrag", delta, SendMessageOptions.DontRequireReceiver);
	}

	// The screen point over the object's world position (the camera puts the world origin at the screen centre).
	static void TouchAt(GameObject go)
	{
		Vector3 vPos = go.transform.position;
		mTouch.pos = touchPos ?? new Vector2(vPos.x + Screen.width * 0.5f, vPos.y + Screen.height * 0.5f);
	}
}

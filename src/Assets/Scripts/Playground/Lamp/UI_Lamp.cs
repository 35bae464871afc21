/*
 * Holds a lamp's alpha tween and widget for other code to drive.
 */
using UnityEngine;

public class UI_Lamp : MonoBehaviour 
{
	public TweenAlpha tween;
	public UIWidget widget;
}

/*
 * Shows a text label that scales and rises from a world position, then hides itself after 0.5 s.
 * Init activates the object, which runs OnEnable and starts the Fire timer, then resets both
 * tweens and sets the text. The Active flag lets a pool pick idle instances.
 */
using UnityEngine;
using System.Collections;

public class StringEffect : MonoBehaviour {	

	public bool Active { get { return active; } }

	[SerializeField]
	private TweenScale tweenEffect_1;
	[SerializeField]
	private TweenPosition tweenEffect_2;
	[SerializeField]
	private UILabel labelString;

	private bool active;

	public void Init(string _strContents, Vector3 _vWorldPos, float _fMove_Y = 100)
	{
		active = true;
		gameObject.SetActive(true);

		transform.position = _vWorldPos; 
		
		if (null != tweenEffect_1) {
			tweenEffect_1.ResetToBeginning();
			tweenEffect_1.enabled = true;
		}
		
		if (null != tweenEffect_2) {
			// The rise is relative to the local position just set. For example, with the default
			// 100, a label landing at local y 20 tweens to y 120.
			tweenEffect_2.from = transform.localPosition;
			tweenEffect_2.to = transform.localPosition;
			tweenEffect_2.to.y += _fMove_Y;
			tweenEffect_2.ResetToBeginning();
			tweenEffect_2.enabled = true;
		}
		
		if (null != labelString) {
			labelString.text = _strContents;			
		}		
	}
	
	WaitForSeconds WaitTime = new WaitForSeconds(0.5f);	
	void OnEnable()
	{
		StartCoroutine(Fire());
	}
	IEnumerator Fire()
	{		
		yield return WaitTime;

		active = false;
		gameObject.SetActive(false);
	}
}

/*
 * Pooled score popup. Init shows it at a world position, restarts a scale tween and a position
 * tween that rises MoveY units, then sets the text and the Good or Bad colour. OnEnable starts
 * Fire, which after 0.5 s clears active and hides the object, so the manager can reuse it.
 */
using UnityEngine;
using System.Collections;

public class ScoreEffect : MonoBehaviour
{
	[SerializeField]
	private TweenScale tweenEffect_1;
	[SerializeField]
	private TweenPosition tweenEffect_2;

	[SerializeField]
	private UILabel labelString;
	[SerializeField]
	private Color Good;
	[SerializeField]
	private Color Bad;

	bool active = false;
	public bool Active
    {
		get { return active; }
    }
	[SerializeField]
	private float MoveY = 100f;

	WaitForSeconds WaitTime = new WaitForSeconds(0.5f);

	public void Init(string _strContents, Vector3 _vWorldPos, bool _Good = true)
    {
		active = true;
		gameObject.SetActive(true);

		transform.position = _vWorldPos;

		if (null != tweenEffect_1)
        {
			tweenEffect_1.ResetToBeginning();
			tweenEffect_1.enabled = true;
		}

		if(null != tweenEffect_2)
        {
			// The tween endpoints are read after the world position is set, so the rise happens in
			// the parent's local space.
			tweenEffect_2.from = transform.localPosition;
			tweenEffect_2.to = transform.localPosition;
			tweenEffect_2.to.y += MoveY;
			tweenEffect_2.ResetToBeginning();
			tweenEffect_2.enabled = true;
		}
		
		if(null != labelString)
        {
			labelString.text = _strContents;
			labelString.color = _Good ? Good : Bad;
        }
    }

	void OnEnable()
    {
		// Runs only on activation, so Init on an already visible popup does not restart its 0.5 s
		// timer.
		StartCoroutine(Fire());
    }

	IEnumerator Fire()
    {
		yield return WaitTime;

		active = false;
		gameObject.SetActive(false);
    }
}

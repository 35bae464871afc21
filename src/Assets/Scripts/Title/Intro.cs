/*
 * Drives the title screen. StartIntro shows the rolling-mouse view with the app version, and
 * SetStepString updates a progress label during loading. LoadCompleate shows the done object,
 * hides the label and stores a callback. CanStart reports whether the done object is shown, and
 * OnEventStart runs the stored callback, clears it and hides the object.
 */
using UnityEngine;
using System.Collections;

public class Intro : MonoBehaviour 
{
	[SerializeField] private GameObject LorreRel;
	[SerializeField] private GameObject RollingMouse;
	
	[SerializeField] private UILabel txt_Step;
	[SerializeField] private UILabel txt_Version;
	[SerializeField] private GameObject obj_Done;
	
	System.Action callback;
	
	public IEnumerator StartIntro()
	{
		yield return Intro_RollingMouse();
		yield return null;
	}
	
	WaitForSeconds INTRO_WAIT_TIME = new WaitForSeconds(2);
	
	public IEnumerator Intro_LorreRel()
	{
		LorreRel.SetActive(true);
		
		yield return INTRO_WAIT_TIME;
		
		LorreRel.SetActive(false);
	}
	
	public IEnumerator Intro_RollingMouse()
	{
		txt_Version.text = Application.version;
		RollingMouse.SetActive(true);
		yield return null;
	}

	public void SetStepString(string _strData)
	{
		if (null != txt_Step) {
			txt_Step.text = _strData;
		}
	}
	public void LoadCompleate(System.Action _callback)
	{	
		obj_Done.SetActive(true);
		txt_Step.gameObject.SetActive(false);
		callback = _callback;
	}
	public bool CanStart()
	{
		return obj_Done.activeSelf;
	}
	public void OnEventStart()
	{
		// Clearing the callback means repeated start events run it at most once per LoadCompleate.
		if (null != callback) callback();
		callback = null;
		obj_Done.SetActive(false);
	}

}

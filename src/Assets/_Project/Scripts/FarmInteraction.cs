/*
 * Passes a click on this object to FarmManager's interaction callback, but only if one is set.
 */
using UnityEngine;

public class FarmInteraction : MonoBehaviour
{
	private void OnClick()
	{
		if (null != FarmManager.OnEventFramInteraction)
		{
			FarmManager.OnEventFramInteraction();
		}
	}
}

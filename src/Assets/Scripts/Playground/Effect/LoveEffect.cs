/*
 * Moves a particle effect onto a target object and keeps it there every frame, then turns itself
 * off once the particles stop. Init activates the object and starts the Done coroutine. The Active
 * flag and IsSameTarget let a pool tell busy instances from reusable ones.
 */
using UnityEngine;
using System.Collections;

public class LoveEffect : MonoBehaviour {	
	public bool Active { get { return active; } }
	private bool active;

	[SerializeField]
	private ParticleSystem particle_Love;
	private GameObject targetObj;

	public void Init(GameObject _goTarget)
	{
		active = true;
		gameObject.SetActive(true);

		targetObj = _goTarget;
		transform.position = targetObj.transform.position;

		if (null != particle_Love) {
			particle_Love.Play();
			StartCoroutine(Done());
		}		
	}
	WaitForSeconds WaitTime = new WaitForSeconds(0.2f);
	public bool IsSameTarget(GameObject _Obj)
	{
		if (!active)return false;
		if (null == targetObj) return false;

		if (targetObj == _Obj) 
			return true;
		
		return false;
	}

	void Update()
	{
		if (null != targetObj) 
			transform.position = targetObj.transform.position;
	}


	IEnumerator Done()
	{		
		yield return WaitTime;
		
		// Done checks every 0.2 s until the particles finish, then clears the target so Update
		// stops following it and the object can be reused.
		while(particle_Love.IsAlive()) {
			yield return WaitTime;
		}
		
		targetObj = null;
		active = false;
		gameObject.SetActive(false);
	}
}

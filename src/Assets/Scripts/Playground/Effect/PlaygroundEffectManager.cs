/*
 * Keeps two pools of effect objects under this transform: text popups and love effects. Each
 * Create call takes the first inactive instance from its list, or instantiates one from the prefab
 * and appends it, then calls Init. Instances clear their own Active flag when they finish, which
 * returns them to the pool.
 */
using UnityEngine;
using System.Collections.Generic;

public class PlaygroundEffectManager : MonoBehaviour 
{
	[SerializeField]
	private StringEffect effectPerfab;
	[SerializeField]
	private LoveEffect LovePerfab;
	
	private List<StringEffect> listEffect = new List<StringEffect>();
	private List<LoveEffect> listLove = new List<LoveEffect>();
	
	public void CreateStringEffect(string _strContents, Vector3 _vWorldPos, float _fMove_Y = 100)
	{
		StringEffect effect = FindStringEffect();
		effect.Init(_strContents, _vWorldPos, _fMove_Y);
	}

	StringEffect FindStringEffect()
	{
		for(int i=0; i<listEffect.Count; i++) {
			if (!listEffect[i].Active) 
				return listEffect[i];
		}
		
		// The pool only grows. A new instance is made only when every existing one is busy, and
		// none is destroyed here.
		StringEffect effect = Instantiate(effectPerfab);
		effect.transform.parent = transform;
		effect.transform.localScale = Vector3.one;
		listEffect.Add(effect);	
		return effect;
	}	


	public void CreateLoveEffect(GameObject _goTarget)
	{
		// A target that already has an active love effect gets no second one, so repeated calls
		// while its effect plays do nothing.
		if (AlreadyPlayTargetEffect(_goTarget))
			return;

		LoveEffect effect = FindLoveEffect();
		effect.Init(_goTarget);
	}

	bool AlreadyPlayTargetEffect(GameObject _goTarget)
	{			
		for(int i=0; i<listLove.Count; i++) {
			if (listLove[i].Active && listLove[i].IsSameTarget(_goTarget)) {
				return true;
			}
		}

		return false;
	}

	LoveEffect FindLoveEffect()
	{
		for(int i=0; i<listLove.Count; i++) {
			if (!listLove[i].Active) 
				return listLove[i];
		}
		
		LoveEffect effect = Instantiate(LovePerfab);
		effect.transform.parent = transform;
		effect.transform.localScale = Vector3.one;
		listLove.Add(effect);	
		return effect;
	}	
}

/*
 * Shows a fading background effect at a world position. The texture on every UITexture in
 * EffectList is swapped only when the background id changes, and the alpha tween restarts on each
 * call. StartEffect and EndEffect switch the GameObject and the Active flag together. bgID starts
 * at -1, so any non-negative id loads a texture on the first call.
 */
using UnityEngine;

public class BG_Effect : MonoBehaviour 
{
    [SerializeField] private UITexture[] EffectList;
    [SerializeField] private TweenAlpha EffectTween;

    private bool active = false;
    private int bgID = -1;


    public int BGID { get { return bgID; } }
    public bool Active { get { return active; } }

    public void StartEffect(UnityEngine.Vector3 _vWorldPos, int _iBgId )
    {
        gameObject.SetActive(true);

        // Skipping the lookup when the id matches avoids reassigning and resizing the same texture
        // on repeated calls.
        if (_iBgId != BGID)
        {
            ChangeTexture(MonoSingleton<UIManager>.instance.BackgroundParent.GetBGEffectTexture());
            bgID = _iBgId;
        }

        transform.position = _vWorldPos;
        active = true;
        // The reset comes first so a replayed effect fades from the start instead of continuing
        // from where the last tween stopped.
        EffectTween.ResetToBeginning();
        EffectTween.PlayForward();
    }

    public void EndEffect()
    {
        active = false;
        gameObject.SetActive(false);       
    }
    
    public void ChangeTexture(UnityEngine.Texture _texture)
    {
        // A null texture leaves the current textures unchanged.
        if( null == _texture )
        {
            return;
        }

        for (int i = 0; i < EffectList.Length; ++i)
        {
            EffectList[i].mainTexture = _texture;
            EffectList[i].MakePixelPerfect();
        }
    }
}

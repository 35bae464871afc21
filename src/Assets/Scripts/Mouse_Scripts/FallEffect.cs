/*
 * Shows or hides the falling-effect overlay for the current background costume. Fall(true) after
 * the background id has changed loads the effect texture from the background and shows it only if
 * one exists, recording the id; with the same id it simply shows again. Fall(false) hides it, and
 * IsFall reports the result.
 */
using UnityEngine;

public class FallEffect : MonoBehaviour
{
    [SerializeField]
    private UITexture FallingEffect = null;

    /// <summary>
    /// Starts at -1, so the first Fall(true) loads a texture unless the background id is also -1.
    /// </summary>
    int bgID = -1;
    public int BGID { get { return bgID; } }

    bool isfall = false;
    public bool IsFall { get { return isfall; } }

    public void Fall (bool _bStart)
    {
        if(_bStart == true)
        {
            if (bgID != MonoSingleton<UIManager>.instance.BackgroundParent.GetBGCostumeID())
            {
                // Without a texture bgID stays unchanged, so the next call tries again; the active
                // state is not touched in that case.
                if(IsValidTexture())
                {
                    // IsValidTexture runs again here, assigning the texture a second time.
                    gameObject.SetActive(IsValidTexture());
                    bgID = MonoSingleton<UIManager>.instance.BackgroundParent.GetBGCostumeID();
                    isfall = true;
                }
                else
                    isfall = false;
            }                
            else
            {
                gameObject.SetActive(true);
                isfall = true;
            }
        }
        else
        {
            gameObject.SetActive(false);
            isfall = false;
        }
    }

    bool IsValidTexture()
    {
        Texture tx = MonoSingleton<UIManager>.instance.BackgroundParent.GetFallEffectTexture();
        if (null == tx)
            return false;

        FallingEffect.mainTexture = tx;
        FallingEffect.MakePixelPerfect();

        return true;
    }

}

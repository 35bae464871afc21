/*
 * Drives the roulette cat's visuals: it plays the slow-spin clip, hides the hand object and swaps
 * the head texture.
 */
using UnityEngine;
    
public class Roulette_CatAni : MonoBehaviour
{    
    [SerializeField]
    Animation aniSlow = null;

    [SerializeField]
    GameObject aniCatHand = null;

    [SerializeField]
    UITexture aniCatHead = null;

    public Texture[] CatFace = null;

    public void PlayAnimation()
    {
        if(null != aniSlow)
        {
            aniSlow.Play("Roulette_Slow");
        }
    }

    public void HideCanHand()
    {
        if(null != aniCatHand)
        {
            aniCatHand.SetActive(false);
        }
    }

    /// <summary>
    /// CatFace needs at least two textures: index 0 is used for true, index 1 for false.
    /// </summary>
    public void ChangeCanFace(bool _bNormal)
    {        
        aniCatHead.mainTexture = _bNormal ? CatFace[0] : CatFace[1];
    }
    
}

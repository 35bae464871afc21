/*
 * Puts prize pictures on eight roulette slots from a six-texture table, then resizes every slot.
 */
using UnityEngine;
    
public class Roulette_ItemImg : MonoBehaviour
{    
    [SerializeField]
    Texture[] imgTexture = null;

    [SerializeField]
    UITexture[] Items = null;

    public void Init_ItemImg(bool _bFood)
    {
        // Food uses textures 0 to 2 and the other case uses 3 to 5. Slot 0 gets the first texture,
        // slots 1 to 4 the second, and slots 5 to 7 the third.
        Items[0].mainTexture = imgTexture[_bFood?0:3];

        Items[1].mainTexture = imgTexture[_bFood ? 1 :4];
        Items[2].mainTexture = imgTexture[_bFood ? 1 : 4];
        Items[3].mainTexture = imgTexture[_bFood ? 1 : 4];
        Items[4].mainTexture = imgTexture[_bFood ? 1 : 4];

        Items[5].mainTexture = imgTexture[_bFood ? 2 : 5];
        Items[6].mainTexture = imgTexture[_bFood ? 2 : 5];
        Items[7].mainTexture = imgTexture[_bFood ? 2 : 5];

        // Runs over every entry in Items, so any slot past index 7 keeps its old texture but is
        // still resized.
        for(int i = 0; i < Items.Length; i++)
        {
            Items[i].MakePixelPerfect();
        }
    }

}

/*
 * Swaps Img through Textures every 0.2 seconds while the object is active, starting a new
 * coroutine on each pass. The index wraps, so three textures show in the order 0, 1, 2, 0 and so
 * on.
 */
using UnityEngine;
using System.Collections;

public class UI_Gacha : MonoBehaviour 
{
    [SerializeField]
    private Texture[] Textures;
    [SerializeField]
    private UITexture Img;

    int index = 0;

    void Start()
    {
        StartCoroutine(ChangeImg());
    }

    IEnumerator ChangeImg()
    {
        index = index < Textures.Length ? index : 0;
        Img.mainTexture = Textures[index++];

        yield return new WaitForSeconds(0.2f);

        StartCoroutine(ChangeImg());
    }

    public void OnEndEvent()
    {
    }
}

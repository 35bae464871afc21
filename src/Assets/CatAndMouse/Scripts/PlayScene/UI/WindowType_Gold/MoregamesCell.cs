/*
 * A more-games tile that takes the UI manager's cell scale on start if required, shows a random
 * texture whenever it is enabled and opens an external link on click.
 */
using UnityEngine;

public class MoregamesCell : MonoBehaviour
{
    public UITexture MainTexture;
    public Texture[] GamesTexture;

    void Start()
    {
        if (MonoSingleton<UIManager>.instance.NeedCellScale)
        {
            gameObject.transform.localScale = MonoSingleton<UIManager>.instance.CellScale;
        }
    }

    public void OnEnable()
    {
        MainTexture.mainTexture = GamesTexture[Random.Range(0, GamesTexture.Length)];
    }

    public void OnClick_Link()
    {
        Application.OpenURL("http://moregames.example/link");
    }
}

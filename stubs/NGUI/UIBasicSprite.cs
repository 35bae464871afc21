// Stand-in for NGUI's UIBasicSprite: what sprites and textures share.
public class UIBasicSprite : UIWidget
{
	public float fillAmount = 1f;
}

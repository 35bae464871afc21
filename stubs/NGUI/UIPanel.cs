// Stand-in for NGUI's UIPanel.
public class UIPanel : UIRect
{
	public int depth = 0;
	float mAlpha = 1f;

	public override float alpha { get { return mAlpha; } set { mAlpha = value; } }
}

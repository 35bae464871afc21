// Stand-in for NGUI's UIWidget: keeps the color, depth, size and pivot the game sets.
using UnityEngine;

public class UIWidget : UIRect
{
	public enum Pivot { Center }

	public Color color = Color.white;
	public Pivot pivot = Pivot.Center;
	public int depth = 0;
	public int width = 100;
	public int height = 100;

	public override float alpha { get { return color.a; } set { color.a = value; } }

	public void SetDimensions(int w, int h)
	{
		width = w;
		height = h;
	}

	// No art here: the size stays as set.
	public void MakePixelPerfect() { }

	public void ResizeCollider() { }
}

// Stand-in for the UnityEngine.UI namespace (uGUI): UIManager names it in a using but calls nothing in it.
namespace UnityEngine.UI
{
	public class Graphic
	{
	}
}

// Stand-in for UnityEngine.YieldInstruction: what a coroutine may yield to wait.
namespace UnityEngine
{
	public class YieldInstruction
	{
	}
}

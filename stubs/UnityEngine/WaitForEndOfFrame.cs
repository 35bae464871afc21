// Stand-in for UnityEngine.WaitForEndOfFrame: a coroutine waits until the end of the frame.
namespace UnityEngine
{
	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}
}

// Stand-in for UnityEngine.SendMessageOptions: the UI kit sends its messages without requiring a receiver.
namespace UnityEngine
{
	public enum SendMessageOptions
	{
		DontRequireReceiver = 1
	}
}

// Stand-in for UnityEngine.Social: the local user, filled in by the sign-in stand-in.
using UnityEngine.SocialPlatforms;

namespace UnityEngine
{
	public static class Social
	{
		public static LocalUser localUser { get; } = new LocalUser();
	}
}

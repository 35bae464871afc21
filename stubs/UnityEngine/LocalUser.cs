// Stand-in for the local user of UnityEngine.SocialPlatforms.
namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public string id { get; set; } = "LocalPlayer";
	}
}

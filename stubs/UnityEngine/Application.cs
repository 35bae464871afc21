// Stand-in for UnityEngine.Application.
using System;
using System.IO;
using System.Reflection;

namespace UnityEngine
{
	public static class Application
	{
		public static string persistentDataPath { get; set; } = Path.Combine(AppContext.BaseDirectory, "SaveData");

		public static string version
		{
			get
			{
				foreach (Assembly asm in AppDomain.CurrentDomain.GetAssemblies())
				{
					if (asm.GetName().Name != "Assembly-CSharp")
						continue;
					AssemblyInformationalVersionAttribute attr = asm.GetCustomAttribute<AssemblyInformationalVersionAttribute>();
					if (attr != null)
						return attr.InformationalVersion.Split('+')[0];
				}
				return "1.0";
			}
		}

		/// <summary>
		/// This only logs the URL, where Unity opens it.
		/// </summary>
		public static void OpenURL(string url) { Debug.Log("OpenURL: " + url); }
	}
}

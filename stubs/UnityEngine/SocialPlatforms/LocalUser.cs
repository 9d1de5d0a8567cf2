// Stand-in for the Unity engine: the local game service's user (sign-in always succeeds).
using System;

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser : ILocalUser
	{
		public bool authenticated { get; private set; }
		public string id { get { return "local"; } }

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			if (callback != null)
				callback(true);
		}
	}
}

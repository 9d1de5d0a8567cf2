// Stand-in for the Unity engine: a score kept by the local game service.
namespace UnityEngine.SocialPlatforms
{
	public class Score : IScore
	{
		public long value { get; private set; }
		public string userID { get; private set; }

		public Score(long value, string userID)
		{
			this.value = value;
			this.userID = userID;
		}
	}
}

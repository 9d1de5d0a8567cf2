// Stand-in for the Unity engine: a leaderboard score of the game service.
namespace UnityEngine.SocialPlatforms
{
	public interface IScore
	{
		long value { get; }
		string userID { get; }
	}
}

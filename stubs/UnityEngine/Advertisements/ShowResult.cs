// Stand-in for the Unity engine: the ad service's ShowResult.
namespace UnityEngine.Advertisements
{
	public enum ShowResult { Finished }
}

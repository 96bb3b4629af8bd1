// Stand-in for the Unity Ads service: an advertisement is a line on standard output.
namespace UnityEngine.Advertisements
{
	public static class Advertisement
	{
		public static void Show() { System.Console.WriteLine("advertisement"); }
	}
}

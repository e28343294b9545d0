// Stand-in for the Umeng analytics SDK: events are written to the log, not sent.
namespace Umeng
{
	/// <summary>
	/// The analytics calls the game makes.
	/// </summary>
	public static class Analytics
	{
		public static void Event(string eventId) => UnityEngine.Debug.Log("Analytics event: " + eventId);
	}
}

// Stand-in for the Google Analytics plug-in for Unity, which no registry serves: only what src/ calls. No tracking
// service: each hit goes to the console.
using UnityEngine;

public class GoogleAnalytics {
	public static GoogleAnalytics instance = new GoogleAnalytics();
	public void LogScreen (string title) => Debug.Log("analytics screen " + title);
	public void LogEvent (string category, string action) => Debug.Log("analytics event " + category + " " + action);
}

/*
 * Holds an event name together with the Firebase Analytics parameters to log with it.
 */
using Firebase.Analytics;
using strange.extensions.injector.api;

public class OfflineLog{
	public string EventName;
	public Parameter[] Parameters;
	public OfflineLog(string EventName, Parameter[] Parameters){
		this.EventName = EventName;
		this.Parameters = Parameters;
	}
}

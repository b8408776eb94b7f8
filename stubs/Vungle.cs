// A plain stand-in for the Vungle video-ad service, which is not rebuilt: it plays no video. An ad
// that it is asked for is taken as watched whole, and its events are raised at once.
using System;

public static class Vungle
{
	public static event Action onAdStartedEvent;
	public static event Action onAdEndedEvent;
	public static event Action<double, double> onAdViewedEvent;

	public static void displayIncentivizedAdvert(bool showCloseButton, string user)
	{
		Console.WriteLine("Vungle: incentivized ad shown to user " + user);
		if (onAdStartedEvent != null) onAdStartedEvent();
		if (onAdViewedEvent != null) onAdViewedEvent(30, 30);
		if (onAdEndedEvent != null) onAdEndedEvent();
	}
}

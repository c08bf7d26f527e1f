// Stand-in for the analytics service the game reports to: events are printed, not sent.
using System;

public static class Analytics {
	public static void ReportEvent(string category, string action) { Console.WriteLine("[Analytics] ReportEvent " + category + " " + action); }
}

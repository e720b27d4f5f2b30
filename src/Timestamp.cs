/*
 * Converts times to seconds as doubles, counting .NET ticks from year one at 1e7 ticks per second.
 */
using System;

public static class Timestamp
{
	public static double Now()
	{
		return FromDate(DateTime.UtcNow);
	}

	public static double FromDate(DateTime date)
	{
		return date.ToUniversalTime().Ticks / 1e7;
	}

	public static DateTime ToDate(long secondsSinceVeryLongAgo)
	{
		return new DateTime(secondsSinceVeryLongAgo * TimeSpan.TicksPerSecond);
	}
}

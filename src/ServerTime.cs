using System;

public static class ServerTime
{
	private static readonly DateTime epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

	/// <summary>
	/// Seconds since 1 January 1970 UTC.
	/// </summary>
	public static long UnixTime(DateTime time)
	{
		return (long)(time.ToUniversalTime() - epoch).TotalSeconds;
	}
}

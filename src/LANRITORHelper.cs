using System;

public static class LANRITORHelper
{
    public static readonly string NO_INTERNET_CONNECTION = LANRITORPlugin.NO_INTERNET;
    public const string COMMA = ",";
    public const string COLON = ":";
    public const string GRANTED = "granted";

    /// <summary>
    /// Seconds since the Unix epoch, in UTC.
    /// </summary>
    public static long GetUTCTimeStampNow()
    {
        return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
    }
}

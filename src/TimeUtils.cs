/*
 * Converts between DateTime and Unix-epoch seconds against a UTC epoch, and turns an elapsed time
 * into a coarse Chinese-language time-ago label.
 */
using System;
public class TimeUtils
{
    private static readonly DateTime UnixEpoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc); 

    public static long GetCurrentUnixTimestampSeconds()
    {
        // Casting to long truncates fractional seconds toward zero.
        return (long) (DateTime.UtcNow - UnixEpoch).TotalSeconds;
    }

    public static int GetSecondDiffByLong(long time1, long time2)
    {
        // Gives time1 minus time2 in whole seconds; the int result only holds gaps under about 68
        // years.
        return (int)(DateTimeFromUnixTimestampSeconds(time1) - DateTimeFromUnixTimestampSeconds(time2)).TotalSeconds;
    }

    public static DateTime DateTimeFromUnixTimestampSeconds(long seconds)
    {
        return UnixEpoch.AddSeconds(seconds);
    }

    public static long GetUnixTimestampSecondsAfterSeconds(int second)
    {
        return (long)(DateTime.UtcNow.AddSeconds(second) - UnixEpoch).TotalSeconds;
    }

    /// <summary>
    /// The difference is taken against the UTC epoch without converting date, so a Local-kind date
    /// is treated as if it were UTC.
    /// </summary>
    public static long DayTimeToUnitxTimestampSeconds(DateTime date)
    {
        return (long)(date - UnixEpoch).TotalSeconds;
    }

    public static String GetLastActiveMessage(long time)
    {
        // Elapsed seconds since time; a future time gives a negative value, which lands in the
        // first bucket.
        long lastActiveByTimeStamp = TimeUtils.GetCurrentUnixTimestampSeconds() - time;
        // Bounds are tested in ascending order, so each label covers everything above the previous
        // bound: 45 seconds yields 1分鐘前 and 90 seconds yields 1小時前.
        if (lastActiveByTimeStamp <= 30)
        {
            return "30秒前";
        }
        if (lastActiveByTimeStamp <= 60)
        {
            return "1分鐘前";
        }
        if (lastActiveByTimeStamp <= 3600)
        {
            return "1小時前";
        }
        if (lastActiveByTimeStamp <= 86400)//一天
        {
            return "1天前";
        }
        if (lastActiveByTimeStamp <= 604800)//一周
        {
            return "7天前";
        }
        if (lastActiveByTimeStamp <= 2592000)//一月
        {
            return "1月前";
        }
        if (lastActiveByTimeStamp <= 7776000)//三月
        {
            return "3月前";
        }
        // Anything beyond 7776000 seconds, that is 90 days, gets this label.
        return "數月前";
    }

    public static String GetTimeLeftMessage(DateTime addTime, DateTime curTime)
    {
        // Returns the raw seconds as text, negative when addTime is earlier than curTime.
        return ((addTime - curTime).TotalSeconds).ToString();
    }
}

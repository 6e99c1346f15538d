using System;
using System.Globalization;

/// <summary>
/// A countdown to an expiry time; ToString gives the expiry as text that Attach resumes.
/// </summary>
public class PRemainTime {
    DateTime expire = DateTime.MinValue;

    public void Reset(int hour, int minute, int second) {
        expire = DateTime.UtcNow + new TimeSpan(hour, minute, second);
    }

    /// <summary>
    /// Resumes the countdown stored in text; false when there is none.
    /// </summary>
    public bool Attach(string text) {
        DateTime time;
        if (false == DateTime.TryParseExact(text, "o", CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out time)) {
            return false;
        }
        expire = time;
        return true;
    }

    /// <summary>
    /// Whole seconds left, rounded up; 0 once it is over.
    /// </summary>
    public int GetRemainSeconds() {
        double sec = (expire - DateTime.UtcNow).TotalSeconds;
        return 0 < sec ? (int)Math.Ceiling(sec) : 0;
    }

    public override string ToString() {
        return expire.ToString("o", CultureInfo.InvariantCulture);
    }
}

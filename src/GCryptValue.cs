using System;

/// <summary>
/// An integral value kept masked in memory with a random key, so it can't be found by its plain number.
/// </summary>
public class GCryptValue<T> {
    static readonly Random random = new Random();
    readonly long key = random.Next();
    long masked;

    public GCryptValue() {
        value = default(T);
    }

    public T value {
        get { return (T)Convert.ChangeType(masked ^ key, typeof(T)); }
        set { masked = Convert.ToInt64(value) ^ key; }
    }
}

/*
 * Random values drawn from one shared cryptographic RandomNumberGenerator.
 */
using System.Security.Cryptography;

namespace Zenranix.Modeler.Utility;

public static class SecureRandom
{
    private static readonly RandomNumberGenerator rng = RandomNumberGenerator.Create();

    /// <summary>
    /// Returns a random integer in range [minValue, maxValue).
    /// </summary>
    public static int Next(int minValue, int maxValue)
    {
        if (minValue > maxValue)
        {
            throw new ArgumentOutOfRangeException(nameof(minValue));
        }
        else if (minValue == maxValue)
        {
            return minValue;
        }

        // Computed as long so extremes such as int.MinValue to int.MaxValue do not overflow.
        long range = maxValue - (long)minValue;

        byte[] bytes;
        uint randomUInt;
        long remainder;

        do
        {
            bytes = new byte[4];
            rng.GetBytes(bytes);
            randomUInt = BitConverter.ToUInt32(bytes, 0);
            // Rejection sampling: values at or above 2^32 minus (2^32 mod range) are redrawn so
            // the modulo is unbiased. For a range of 10, 2^32 mod 10 is 6, so draws of 4294967290
            // or more are retried.
            remainder = ((long)uint.MaxValue + 1) % range;
        } while (randomUInt >= (long)uint.MaxValue + 1 - remainder);

        return (int)(minValue + randomUInt % range);
    }

    /// <summary>
    /// Returns a non-negative random double smaller than 1.
    /// </summary>
    public static double NextDouble()
    {
        var bytes = new Byte[8];
        rng.GetBytes(bytes);
        // Only the top 53 bits are kept and divided by 2^53, which gives [0, 1): all ones yields
        // (2^53 - 1) / 2^53.
        var ulongValue = BitConverter.ToUInt64(bytes, 0);
        // Calculating float64 from mantissa 53 bit and exponent -53.
        double dbl = (ulongValue >> 11) / ((double)(1UL << 53));
        return dbl;
    }
}

/*
 * Builds random strings from 62 letters and digits.
 */
using System.Security.Cryptography;

namespace PRIVETEC.Shared.Encoders;

public static class Encoder
{
    public static string Base62(int characters)
    {
        const string chars = "abcdefghijklmnopqrstuvwxyzABCDEFGHIJKLMNOPQRSTUVWXYZ0123456789";
        // Each position is drawn independently from the cryptographic generator, and a count of
        // zero gives an empty string.
        return new string(Enumerable.Repeat(chars, characters).Select(s => s[RandomNumberGenerator.GetInt32(s.Length)]).ToArray());
    }
}

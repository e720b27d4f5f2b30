/*
 * Hashes a string's UTF-8 bytes with MD5 into lowercase hex text, and checks a given hex hash
 * against that result without regard to letter case.
 */
using System;
using System.Text;
using System.Security.Cryptography;

public static class MD5Utils
{
    public static string GetMd5Hash(string input)
    {
        using (MD5 md5Hasher = MD5.Create())
        {
            byte[] data = md5Hasher.ComputeHash(Encoding.UTF8.GetBytes(input));

            StringBuilder result = new StringBuilder();

            for (int i = 0; i < data.Length; i++)
            {
                // "x2" writes each byte as two lowercase hex digits, so the 16-byte digest always
                // becomes 32 characters.
                result.Append(data[i].ToString("x2"));
            }

            return result.ToString();
        }
    }
    
    public static bool VerifyMd5Hash(string input, string hash)
    {
        string hashOfInput = GetMd5Hash(input);
        
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        if (0 == comparer.Compare(hashOfInput, hash))
        {
            return true;
        }
        
        return false;
    }
}

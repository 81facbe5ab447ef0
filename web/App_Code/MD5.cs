/*
 * Hashes the UTF-8 bytes of str with MD5 and returns them as 32 lowercase hex characters without
 * dashes.
 */
using System;
using System.Text;

public class MD5
{
    public static string md5l(string str)
    {
        byte[] hash = System.Security.Cryptography.MD5.Create().ComputeHash(Encoding.UTF8.GetBytes(str));
        return BitConverter.ToString(hash).Replace("-", "").ToLower();
    }
}

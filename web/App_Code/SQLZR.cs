/*
 * Removes quotes, semicolons and SQL comment markers from str, leaving all other text unchanged.
 */
using System;
using System.Text.RegularExpressions;

public class SQLZR
{
    public static string DelSQLStr(string str)
    {
        return Regex.Replace(str, @"'|""|;|--|/\*|\*/", "");
    }
}

/*
 * Undoes a per-character XOR: at index i of an n-character string, the low byte is XORed with n −
 * i and the high byte with i; results are interned, so repeats share one instance.
 */
using System;

public class StringDecoder
{
    //restore text stored in encoded form
    public static string Decode(string value)
    {
        int length = value.Length;
        char[] result = new char[length];
        for (int index = 0; index < result.Length; index++)
        {
            char current = value[index];
            byte low = (byte)(current ^ (length - index));
            byte high = (byte)((current >> 8) ^ index);
            result[index] = (char)((high << 8) | low);
        }
        return String.Intern(new string(result));
    }
}

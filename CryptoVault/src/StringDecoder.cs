/// <summary>
/// Builds each output character by XORing its low byte with the count of remaining characters and
/// its high byte with its index.
/// </summary>
public class StringDecoder
{
    public static string Decode(string s)
    {
        int n = s.Length;
        char[] v = new char[n];
        for (int i = 0; i < v.Length; i++)
        {
            byte a = (byte)(s[i] ^ (n - i));
            byte b = (byte)(s[i] >> 8 ^ i);
            v[i] = (char)((b << 8) | a);
        }
        // Interning makes equal results share one string instance.
        return string.Intern(new string(v));
    }
}

/// <summary>
/// The 32-bit FNV-1a hash of a string's UTF-16 chars (the hash C# string switches use); the item
/// type switch of ThermalLabelParser runs on it.
/// </summary>
internal static class StringHasher
{
    public static uint CalculateHash(string s)
    {
        uint hash = 2166136261;
        for (int i = 0; i < s.Length; i++)
        {
            hash = unchecked((s[i] ^ hash) * 16777619);
        }
        return hash;
    }
}

using UnityEngine;

/// <summary>
/// numbers_mkf's digit display fed through allnum.
/// </summary>
public class numberss : numbers_mkf
{
    public long allnum
    {
        get { return (long)atai; }
        set { atai = (ulong)value; }
    }
}

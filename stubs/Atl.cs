// Stand-in for ATL's CStringA, the string that the native records hold: one 4-byte field that
// points at the characters (ANSI, null-terminated), with the reference count and length in the
// 8 bytes before them; a null field is the empty string. Copies share the characters and count
// the reference; the last release frees them. Written from the bridge's callers; not ATL's code.
using System.Runtime.InteropServices;

namespace ATL
{
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CSimpleStringA { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct CStringA { }
}

internal partial class Module1
{
    /// <summary>The characters, never null: an empty string gives "".</summary>
    internal static unsafe sbyte* GetCString(ATL.CSimpleStringA* text)
    {
        sbyte* characters = *(sbyte**)text;
        return characters != null ? characters : emptyCString;
    }

    static readonly unsafe sbyte* emptyCString = (sbyte*)@new(1u);

    internal static unsafe void CStringAssign(ATL.CStringA* target, ATL.CStringA* source)
    {
        sbyte* characters = *(sbyte**)source;
        if (characters != null)
        {
            ((int*)characters)[-2]++;
        }
        CStringRelease(target);
        *(sbyte**)target = characters;
    }

    internal static unsafe void CStringRelease(ATL.CStringA* text)
    {
        sbyte* characters = *(sbyte**)text;
        *(sbyte**)text = null;
        if (characters != null && --((int*)characters)[-2] == 0)
        {
            free(characters - 8);
        }
    }

    internal static unsafe bool CStringIsEmpty(ATL.CSimpleStringA* text) => *(sbyte**)text == null || ((int*)*(sbyte**)text)[-1] == 0;

    /// <summary>Sets the string to a copy of value, in the system's ANSI code page.</summary>
    internal static unsafe void CStringSet(ATL.CStringA* text, string value)
    {
        byte[] bytes = System.Text.Encoding.Default.GetBytes(value);
        byte* block = (byte*)@new((uint)bytes.Length + 9u);
        *(int*)block = 1;
        *(int*)(block + 4) = bytes.Length;
        Marshal.Copy(bytes, 0, (System.IntPtr)(block + 8), bytes.Length);
        CStringRelease(text);
        *(byte**)text = block + 8;
    }

    /// <summary>Compares the characters byte by byte, as strcmp does.</summary>
    internal static unsafe int CompareCString(ATL.CStringA* left, sbyte* right)
    {
        byte* l = (byte*)GetCString((ATL.CSimpleStringA*)left), r = (byte*)right;
        for (; *l != 0 && *l == *r; l++, r++) { }
        return *l - *r;
    }

    /// <summary>Copy-constructs a string in raw storage.</summary>
    internal static unsafe void CStringConstruct(ATL.CStringA* target, ATL.CStringA* source)
    {
        *(int*)target = 0;
        CStringAssign(target, source);
    }

    internal static unsafe void CopyToken(ATL.Token* target, ATL.Token* source) => CStringAssign((ATL.CStringA*)target, (ATL.CStringA*)source);
    internal static unsafe void ReleaseToken(ATL.Token* token) => CStringRelease((ATL.CStringA*)token);
}

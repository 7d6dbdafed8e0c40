using System.Collections.Generic;
using System.Runtime.InteropServices;

/// <summary>The host's part in native memory: strings and trees as the native records hold them.</summary>
internal static unsafe class Native
{
    internal static byte* New(uint size) => (byte*)Module1.@new(size);

    /// <summary>A native wrapper of `size` bytes whose slot at 4 roots `target`, as the native constructors did.</summary>
    internal static byte* Wrap(object target, uint size = 8u)
    {
        byte* wrapper = New(size);
        *(int*)(wrapper + 4) = GCHandle.ToIntPtr(GCHandle.Alloc(target)).ToInt32();
        return wrapper;
    }

    internal static object Target(byte* wrapper) => GCHandle.FromIntPtr(new System.IntPtr(*(int*)(wrapper + 4))).Target;

    /// <summary>A native ANSI string for the bridge's sbyte* parameters.</summary>
    internal static sbyte* Ansi(string value) => (sbyte*)Marshal.StringToHGlobalAnsi(value);

    internal static ATL.CStringA* Key(string value) => (ATL.CStringA*)CString(value);

    internal static byte* CString(string value)
    {
        byte* text = New(4u);
        Set(text, value);
        return text;
    }

    internal static void Set(byte* field, string value) => Module1.CStringSet((ATL.CStringA*)field, value);

    internal static string Text(byte* field) => new string(Module1.GetCString((ATL.CSimpleStringA*)field));

    /// <summary>Fills the empty tree at `tree` with the keys, given in order, each with value i.</summary>
    internal static void Tree(byte* tree, params string[] keys)
    {
        byte* head = New(24u);
        head[20] = head[21] = 1;
        *(byte**)(tree + 4) = head;
        *(int*)(tree + 8) = keys.Length;
        byte* root = Nodes(keys, 0, keys.Length, head, head);
        *(byte**)(head + 4) = root;
        byte* node = root;
        while (node != head && (*(byte**)node)[21] == 0) node = *(byte**)node;
        *(byte**)head = node;
        for (node = root; node != head && (*(byte**)(node + 8))[21] == 0; node = *(byte**)(node + 8)) { }
        *(byte**)(head + 8) = node;
    }

    static byte* Nodes(string[] keys, int from, int to, byte* parent, byte* head)
    {
        if (from == to) return head;
        int middle = (from + to) / 2;
        byte* node = New(24u);
        Set(node + 12, keys[middle]);
        *(int*)(node + 16) = middle;
        *(byte**)(node + 4) = parent;
        *(byte**)node = Nodes(keys, from, middle, node, head);
        *(byte**)(node + 8) = Nodes(keys, middle + 1, to, node, head);
        return node;
    }

    /// <summary>The keys of the tree at `tree`, walked in order through the bridge's iterator.</summary>
    internal static List<string> Keys(byte* tree)
    {
        var keys = new List<string>();
        byte* head = *(byte**)(tree + 4);
        std.iv.iterator* iterator = (std.iv.iterator*)New(4u);
        *(byte**)iterator = *(byte**)head;
        while (*(byte**)iterator != head)
        {
            keys.Add(Text(*(byte**)iterator + 12));
            Module1.IvIteratorIncrement(iterator);
        }
        return keys;
    }
}

// Stand-in for the C++ standard library internals that the bridge calls by their short names:
// the iterator tags, and vector<CCutObject> (first, last and end of storage at 4, 8 and 12;
// 88-byte elements). Written from the bridge's callers; not the library's own code.
using System;
using System.Runtime.InteropServices;

namespace std
{
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct random_access_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    internal struct bt { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bu { }
    internal struct bv { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bf { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct bg { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bw { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct bz { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct cb { }
    internal struct ch { }
    internal struct ci { }
    internal struct cj { }
}

internal partial class Module1
{
    /// <summary>vector(n, value): storage for exactly n, filled with copies.</summary>
    internal static unsafe void asb(std.bu* vector, uint _Count, CCutObject* _Val)
    {
        if (AllocateStorage(vector, _Count))
        {
            InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 4), _Val, _Count, 0);
        }
    }

    /// <summary>operator=: the target ends with copies of the source's objects.</summary>
    internal static unsafe void asd(std.bu* vector, std.bu* _Right)
    {
        if (vector != _Right)
        {
            EraseCutObjects(vector);
            InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 8), *(CCutObject**)((byte*)_Right + 4), GetSize(_Right), 88);
        }
    }

    /// <summary>assign(n, value): the value is copied first, since it may live in the vector.</summary>
    internal static unsafe void ata(std.bu* vector, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        arf(&value, _Val);
        EraseCutObjects(vector);
        InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 4), &value, _Count, 0);
        ReleasePolygonsPointer((cdl.cc*)((byte*)&value + 8));
    }

    internal static unsafe void ate(std.bu* vector, std.bg _Where, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        arf(&value, _Val);
        InsertCutObjects(vector, *(CCutObject**)&_Where, &value, _Count, 0);
        ReleasePolygonsPointer((cdl.cc*)((byte*)&value + 8));
    }

    /// <summary>The destructor: destroys the objects, frees the storage, clears the pointers.</summary>
    internal static unsafe void atd(std.bu* vector)
    {
        CCutObject* first = *(CCutObject**)((byte*)vector + 4);
        if (first != null)
        {
            EraseCutObjects(vector);
            DeallocateCutObjects((std.bv*)vector, first, GetCapacity(vector));
        }
        ConstructCutObjectVector(vector);
    }

    internal static void atg() => throw new ArgumentOutOfRangeException(null, "vector<T> too long");

    internal static unsafe CCutObject* atq(std.bv* allocator, uint _Count) => (CCutObject*)@new(_Count * 88u);

    /// <summary>Copy-constructs [_First, _Last) into raw storage at _Ptr; returns its end.</summary>
    internal static unsafe CCutObject* avi(std.bg _First, std.bg _Last, CCutObject* _Ptr, std.bv* allocator)
    {
        for (byte* source = *(byte**)&_First; source != *(byte**)&_Last; source += 88, _Ptr = (CCutObject*)((byte*)_Ptr + 88))
        {
            ConstructCutObject(allocator, _Ptr, (CCutObject*)source);
        }
        return _Ptr;
    }

    static unsafe void EraseCutObjects(std.bu* vector)
    {
        byte* first = *(byte**)((byte*)vector + 4);
        for (byte* item = first; item != *(byte**)((byte*)vector + 8); item += 88)
        {
            ReleasePolygonsPointer((cdl.cc*)(item + 8));
        }
        *(byte**)((byte*)vector + 8) = first;
    }

    /// <summary>
    /// Inserts _Count objects at _Where, copied from _Source stepping by step bytes (0 repeats one
    /// value). Storage grows by half, at least to fit; later objects move back by _Count.
    /// </summary>
    static unsafe void InsertCutObjects(std.bu* vector, CCutObject* _Where, CCutObject* _Source, uint _Count, int step)
    {
        if (_Count == 0u)
        {
            return;
        }
        uint size = GetSize(vector), capacity = GetCapacity(vector);
        uint at = _Where == null ? 0u : (uint)((byte*)_Where - *(byte**)((byte*)vector + 4)) / 88u;
        if (size + _Count > capacity)
        {
            if (GetMaxSize(vector) - size < _Count)
            {
                atg();
            }
            std.bu grown;
            AllocateStorage(&grown, Math.Max(size + _Count, capacity + capacity / 2u));
            std.bg first, last;
            *(int*)((byte*)&grown + 8) = (int)UninitializedCopyCutObjects(vector, *Begin(vector, &first), *End(vector, &last), *(CCutObject**)((byte*)&grown + 4));
            atd(vector);
            Swap(vector, &grown);
        }
        byte* where = *(byte**)((byte*)vector + 4) + at * 88u;
        byte* end = *(byte**)((byte*)vector + 8);
        for (byte* item = end; item != end + _Count * 88u; item++)
        {
            *item = 0;
        }
        CopyCutObjectsBackward((CCutObject*)where, (CCutObject*)end, (CCutObject*)(end + _Count * 88u));
        for (uint i = 0; i < _Count; i++)
        {
            AssignCutObject((CCutObject*)(where + i * 88u), (CCutObject*)((byte*)_Source + i * step));
        }
        *(byte**)((byte*)vector + 8) = end + _Count * 88u;
    }
}

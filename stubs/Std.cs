// Stand-in for the C++ standard library internals that the bridge calls by their short names:
// the iterator tags; vector<CCutObject> (first, last and end of storage at 4, 8 and 12; 88-byte
// elements); and the red-black trees of the driver records (12 bytes: head node at 4, size at 8;
// a 24-byte node has left, parent and right at 0, 4 and 8, a CStringA and an int at 12 and 16,
// its colour at 20 and the head's nil flag at 21); and the vectors of the cut geometry (24
// bytes: the auxiliary block at 0, allocators at 4 and 8, first, last and end of storage at 12,
// 16 and 20; their iterators hold the auxiliary block and the element). Written from the
// bridge's callers; not the library's own code.
using System;
using System.Runtime.InteropServices;

namespace std
{
    internal struct _Nonscalar_ptr_iterator_tag { }
    internal struct forward_iterator_tag { }
    /// <summary>std::string: 16 bytes of characters, or a pointer to them once the room (at 20)
    /// reaches 16; the length at 16.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct StdString { }
    /// <summary>A map keyed by CStringA, its head node at 24; an iterator holds the map and the node.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 32)] internal struct KeyMap { internal struct iterator { } internal struct const_iterator { } }
    internal struct KeyTree { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct KeyLess { }
    internal struct KeyValuePair { }
    internal struct NodeAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct OwnedPointer { }
    internal struct random_access_iterator_tag { }
    internal struct _Range_checked_iterator_tag { }
    /// <summary>The vector's base, which holds its allocator.</summary>
    internal struct CutObjectVectorBase { }
    [StructLayout(LayoutKind.Sequential, Size = 16)] internal struct CutObjectVector
    {
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct const_iterator { }
    }
    internal struct CutObjectAllocator { }
    internal struct VertexAllocator { }
    internal struct SubPolyEntryAllocator { }
    internal struct PolygonEntryAllocator { }
    internal struct cg { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct ir { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iu { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jm { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jn { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jo { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jp { }
    internal struct eq { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct er { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct il { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct im { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iv { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct iw { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jj { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jk { internal struct iterator { } internal struct const_iterator { } }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct jl { internal struct iterator { } internal struct const_iterator { } }
    internal struct jb { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct jc { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct jd { [StructLayout(LayoutKind.Sequential, Size = 36)] internal struct _Node { } }
    internal struct je { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct jt { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct ju { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct jv { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct ew { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct ez { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct fd { }
    internal struct fe { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct _Aux_cont { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct dq { }
    [StructLayout(LayoutKind.Sequential, Size = 12)] internal struct dr { }
    /// <summary>The list of 32-byte cut objects; its iterators hold the auxiliary block and the element.</summary>
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct CutObjectList
    {
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct iterator { }
        [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct const_iterator { }
    }
    internal struct CutObjectListAllocator { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct eo { }
    [StructLayout(LayoutKind.Sequential, Size = 4)] internal struct ep { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fc { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fp { }
    [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct fr { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fm { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fn { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fy { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct fz { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct ga { }
    [StructLayout(LayoutKind.Sequential, Size = 8)] internal struct gb { }
    internal struct ft { }
    internal struct hm { }
    internal struct hp { }
    internal struct hq { }
    internal struct hs { [StructLayout(LayoutKind.Sequential, Size = 24)] internal struct _Node { } }
    internal struct hu { }
    internal struct hw { }
    internal struct ia { }
    internal struct ib { }
    internal struct ix { }
    internal struct iy { }
    internal struct iz { [StructLayout(LayoutKind.Sequential, Size = 44)] internal struct _Node { } }
    internal struct ja { }
    internal struct jq { }
    internal struct jr { }
    internal struct js { }
    internal struct jg { }
    internal struct ji { }
    internal struct ka { }
    internal struct kc { }
    internal struct ke { }
}

// The element allocators of the cut geometry's vectors.
internal struct fu { }
internal struct fv { }
internal struct gc { }
internal struct gd { }

internal partial class Module1
{
    /// <summary>vector(n, value): storage for exactly n, filled with copies.</summary>
    internal static unsafe void _Construct_n(std.CutObjectVector* vector, uint _Count, CCutObject* _Val)
    {
        if (AllocateStorage(vector, _Count))
        {
            InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 4), _Val, _Count, 0);
        }
    }

    /// <summary>operator=: the target ends with copies of the source's objects.</summary>
    internal static unsafe void Assign(std.CutObjectVector* vector, std.CutObjectVector* _Right)
    {
        if (vector != _Right)
        {
            EraseCutObjects(vector);
            InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 8), *(CCutObject**)((byte*)_Right + 4), GetSize(_Right), 88);
        }
    }

    /// <summary>assign(n, value): the value is copied first, since it may live in the vector.</summary>
    internal static unsafe void _Assign_n(std.CutObjectVector* vector, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        CCutObject_CCutObject(&value, _Val);
        EraseCutObjects(vector);
        InsertCutObjects(vector, *(CCutObject**)((byte*)vector + 4), &value, _Count, 0);
        ReleasePolygonsPointer((cdl.PolygonsPointer*)((byte*)&value + 8));
    }

    internal static unsafe void _Insert_n(std.CutObjectVector* vector, std.CutObjectVector.iterator _Where, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        CCutObject_CCutObject(&value, _Val);
        InsertCutObjects(vector, *(CCutObject**)&_Where, &value, _Count, 0);
        ReleasePolygonsPointer((cdl.PolygonsPointer*)((byte*)&value + 8));
    }

    /// <summary>The destructor: destroys the objects, frees the storage, clears the pointers.</summary>
    internal static unsafe void _Tidy(std.CutObjectVector* vector)
    {
        CCutObject* first = *(CCutObject**)((byte*)vector + 4);
        if (first != null)
        {
            EraseCutObjects(vector);
            DeallocateCutObjects((std.CutObjectAllocator*)vector, first, GetCapacity(vector));
        }
        ConstructCutObjectVector(vector);
    }

    internal static void _Xlen() => throw new ArgumentOutOfRangeException(null, "vector<T> too long");

    internal static unsafe CCutObject* allocate(std.CutObjectAllocator* allocator, uint _Count) => (CCutObject*)@new(_Count * 88u);

    /// <summary>Copy-constructs [_First, _Last) into raw storage at _Ptr; returns its end.</summary>
    internal static unsafe CCutObject* _Ucopy(std.CutObjectVector.iterator _First, std.CutObjectVector.iterator _Last, CCutObject* _Ptr, std.CutObjectAllocator* allocator)
    {
        for (byte* source = *(byte**)&_First; source != *(byte**)&_Last; source += 88, _Ptr = (CCutObject*)((byte*)_Ptr + 88))
        {
            ConstructCutObject(allocator, _Ptr, (CCutObject*)source);
        }
        return _Ptr;
    }

    static unsafe void EraseCutObjects(std.CutObjectVector* vector)
    {
        byte* first = *(byte**)((byte*)vector + 4);
        for (byte* item = first; item != *(byte**)((byte*)vector + 8); item += 88)
        {
            ReleasePolygonsPointer((cdl.PolygonsPointer*)(item + 8));
        }
        *(byte**)((byte*)vector + 8) = first;
    }

    /// <summary>
    /// Inserts _Count objects at _Where, copied from _Source stepping by step bytes (0 repeats one
    /// value). Storage grows by half, at least to fit; later objects move back by _Count.
    /// </summary>
    static unsafe void InsertCutObjects(std.CutObjectVector* vector, CCutObject* _Where, CCutObject* _Source, uint _Count, int step)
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
                _Xlen();
            }
            std.CutObjectVector grown;
            AllocateStorage(&grown, Math.Max(size + _Count, capacity + capacity / 2u));
            std.CutObjectVector.iterator first, last;
            *(int*)((byte*)&grown + 8) = (int)UninitializedCopyCutObjects(vector, *Begin(vector, &first), *End(vector, &last), *(CCutObject**)((byte*)&grown + 4));
            _Tidy(vector);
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

    internal static unsafe void bzy(std.il.const_iterator* b) => TreeIncrement(b, 33);
    internal static unsafe void cbc(std.il.const_iterator* b) => TreeDecrement(b, 33);
    internal static unsafe void bzz(std.im.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cbd(std.im.const_iterator* b) => TreeDecrement(b, 21);
    internal static unsafe void cao(std.iv.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cap(std.eq.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void caq(std.iw.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cnx(std.er.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cny(std.jk.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cnz(std.jl.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void coa(std.jj.const_iterator* b) => TreeIncrement(b, 21);
    internal static unsafe void cdu(CCDControl* b) => TreeClear((byte*)b + 96);
    internal static unsafe void cfy(CCDProcess* b) => TreeClear((byte*)b + 16);
    internal static unsafe void cfz(CCDProcess* b) => TreeClear((byte*)b + 28);
    internal static unsafe void chr(CCutterData* b) => TreeClear((byte*)b + 36);
    internal static unsafe void chs(CCutterData* b) => TreeClear((byte*)b + 48);
    internal static unsafe void cht(CCutterData* b) => TreeClear((byte*)b + 60);
    internal static unsafe void chu(CCutterData* b) => TreeClear((byte*)b + 72);
    internal static unsafe void chv(CCutterData* b) => TreeClear((byte*)b + 84);
    internal static unsafe void chw(CCutterData* b) => TreeClear((byte*)b + 96);
    internal static unsafe void chx(CCutterData* b) => TreeClear((byte*)b + 108);
    internal static unsafe void cpc(std.ir* source, std.ir* target) => TreeCopy(source, target);
    internal static unsafe void cpd(std.jm* source, std.jm* target) => TreeCopy(source, target);
    internal static unsafe void cpe(std.iq* source, std.iq* target) => TreeCopy(source, target);
    internal static unsafe void cpf(std.jn* source, std.jn* target) => TreeCopy(source, target);
    internal static unsafe void cpg(std.jo* source, std.jo* target) => TreeCopy(source, target);
    internal static unsafe void cph(std.jp* source, std.jp* target) => TreeCopy(source, target);
    internal static unsafe void cpi(std.iu* source, std.iu* target) => TreeCopy(source, target);

    internal static unsafe void Increment(std.KeyMap.const_iterator* iterator) => TreeIncrement((byte*)iterator + 4, 21);

    internal static unsafe sbyte* StdStringData(std.StdString* text) => *(uint*)((byte*)text + 20) >= 16u ? *(sbyte**)text : (sbyte*)text;

    internal static unsafe void StdStringAssign(std.StdString* text, byte* characters, int length)
    {
        StdStringRelease(text);
        if (length >= 16)
        {
            *(void**)text = @new((uint)length + 1u);
            *(int*)((byte*)text + 20) = length;
        }
        byte* target = (byte*)StdStringData(text);
        for (int i = 0; i < length; i++) target[i] = characters[i];
        target[length] = 0;
        *(int*)((byte*)text + 16) = length;
    }

    internal static unsafe void StdStringRelease(std.StdString* text)
    {
        if (*(uint*)((byte*)text + 20) >= 16u)
        {
            delete(*(void**)text);
        }
        *(int*)((byte*)text + 20) = 15;
        *(int*)((byte*)text + 16) = 0;
        *(byte*)text = 0;
    }

    /// <summary>Moves a tree iterator to the next node in order; the nil flag is at nil.</summary>
    static unsafe void TreeIncrement(void* iterator, int nil)
    {
        byte* node = *(byte**)iterator;
        byte* next = *(byte**)(node + 8);
        if (next[nil] == 0)
        {
            while ((*(byte**)next)[nil] == 0) next = *(byte**)next;
        }
        else
        {
            while ((next = *(byte**)(node + 4))[nil] == 0 && node == *(byte**)(next + 8)) node = next;
        }
        *(byte**)iterator = next;
    }

    /// <summary>Moves a tree iterator to the node before; from the end that is the last node.</summary>
    static unsafe void TreeDecrement(void* iterator, int nil)
    {
        byte* node = *(byte**)iterator;
        byte* next = *(byte**)node;
        if (node[nil] != 0)
        {
            next = *(byte**)(node + 8);
        }
        else if (next[nil] == 0)
        {
            while ((*(byte**)(next + 8))[nil] == 0) next = *(byte**)(next + 8);
        }
        else
        {
            while ((next = *(byte**)(node + 4))[nil] == 0 && node == *(byte**)next) node = next;
        }
        *(byte**)iterator = next;
    }

    /// <summary>Frees every node and leaves the tree empty, its head kept.</summary>
    static unsafe void TreeClear(void* tree)
    {
        byte* head = *(byte**)((byte*)tree + 4);
        IvTreeErase((std.iv*)tree, *(std.jb._Node**)(head + 4));
        *(byte**)head = *(byte**)(head + 4) = *(byte**)(head + 8) = head;
        *(int*)((byte*)tree + 8) = 0;
    }

    /// <summary>Makes target a copy of source, node for node.</summary>
    static unsafe void TreeCopy(void* source, void* target)
    {
        TreeClear(target);
        byte* head = *(byte**)((byte*)target + 4);
        SetTreeHead(head, CopyTreeNodes(*(byte**)(*(byte**)((byte*)source + 4) + 4), head, head, 24u, 21), 21);
        *(int*)((byte*)target + 8) = *(int*)((byte*)source + 8);
    }

    /// <summary>
    /// Tree assignment for the trees of 44-byte nodes (head at 24, size at 28; plain values at 12,
    /// colour at 40, nil flag at 41).
    /// </summary>
    internal static unsafe void cfz(std.iw* target, std.iw* source)
    {
        if (target != source)
        {
            byte* head = *(byte**)((byte*)target + 24);
            FreeTreeNodes(*(byte**)(head + 4), 41);
            SetTreeHead(head, CopyTreeNodes(*(byte**)(*(byte**)((byte*)source + 24) + 4), head, head, 44u, 41), 41);
            *(int*)((byte*)target + 28) = *(int*)((byte*)source + 28);
        }
    }

    static unsafe void FreeTreeNodes(byte* node, int nil)
    {
        if (node[nil] == 0)
        {
            FreeTreeNodes(*(byte**)node, nil);
            FreeTreeNodes(*(byte**)(node + 8), nil);
            delete(node);
        }
    }

    /// <summary>The head's links: the root, and the first and last nodes (the head itself when empty).</summary>
    static unsafe void SetTreeHead(byte* head, byte* root, int nil)
    {
        byte* first = root, last = root;
        while (first[nil] == 0 && (*(byte**)first)[nil] == 0) first = *(byte**)first;
        while (last[nil] == 0 && (*(byte**)(last + 8))[nil] == 0) last = *(byte**)(last + 8);
        *(byte**)head = first;
        *(byte**)(head + 4) = root;
        *(byte**)(head + 8) = last;
    }

    /// <summary>Copies a subtree; the value and colour are copied, a 24-byte node's string shared by count.</summary>
    static unsafe byte* CopyTreeNodes(byte* node, byte* parent, byte* head, uint size, int nil)
    {
        if (node[nil] != 0)
        {
            return head;
        }
        byte* copy = (byte*)@new(size);
        for (int i = 12; i < nil; i++) copy[i] = node[i];
        if (size == 24u)
        {
            CStringConstruct((ATL.CStringA*)(copy + 12), (ATL.CStringA*)(node + 12));
        }
        *(byte**)(copy + 4) = parent;
        *(byte**)copy = CopyTreeNodes(*(byte**)node, copy, head, size, nil);
        *(byte**)(copy + 8) = CopyTreeNodes(*(byte**)(node + 8), copy, head, size, nil);
        return copy;
    }

    internal static void bdp() => _Xlen();
    internal static void bgs() => _Xlen();
    internal static unsafe CCutObject* ben(std.CutObjectListAllocator* allocator, uint _Count) => (CCutObject*)@new(_Count * 32u);
    internal static unsafe uint cng(fv* allocator) => 0x3FFFFFFFu;
    internal static unsafe WI.Simple.ey* cnf(fv* allocator, uint _Count, int hint) => (WI.Simple.ey*)@new(_Count * 4u);
    internal static unsafe void cmn(void* memory) => delete(memory);
    internal static unsafe void cmr(fu* allocator, int memory, uint count) => delete(memory);
    internal static unsafe void cms(fv* allocator, WI.Simple.ey* memory, uint count) => delete(memory);
    internal static unsafe void cmu(gc* allocator, WI.Simple.ez* memory, uint count) => delete(memory);
    internal static unsafe void cmw(gd* allocator, WI.Simple.Point* memory, uint count) => delete(memory);
    internal static unsafe void cni(fv* allocator, WI.Simple.ey* item) => bbh((PT.fa*)item);
    internal static unsafe void cnk(gc* allocator, WI.Simple.ez* item) => bbi((PT.fb*)item);
    /// <summary>Points are five doubles: nothing to destroy.</summary>
    internal static unsafe void cnm(gd* allocator, WI.Simple.Point* item) { }

    /// <summary>Destroys [first, last) of the cut-object list: its objects hold plain values.</summary>
    internal static unsafe void bdl(std.CutObjectList* self, CCutObject* first, CCutObject* last) { }

    /// <summary>clear(): the objects are destroyed, the storage kept.</summary>
    internal static unsafe void bdh(std.CutObjectList* self)
    {
        bdl(self, *(CCutObject**)((byte*)self + 12), *(CCutObject**)((byte*)self + 16));
        *(int*)((byte*)self + 16) = *(int*)((byte*)self + 12);
    }

    /// <summary>Copy-constructs [first, last) into raw storage at dest; returns its end.</summary>
    internal static unsafe CCutObject* bgb(std.CutObjectList* self, CCutObject* first, CCutObject* last, CCutObject* dest)
    {
        for (; first != last; first = (CCutObject*)((byte*)first + 32), dest = (CCutObject*)((byte*)dest + 32))
        {
            bha((std.CutObjectListAllocator*)((byte*)self + 8), dest, first);
        }
        return dest;
    }

    /// <summary>assign(n, value): the value is copied first, since it may live in the list.</summary>
    internal static unsafe void bdj(std.CutObjectList* self, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        bar(&value, _Val);
        bdh(self);
        std.CutObjectList.iterator begin;
        bdn(self, *bcn(self, &begin), _Count, &value);
    }

    /// <summary>
    /// insert(where, n, value): storage grows by half, at least to fit; the objects from where on
    /// move back by n.
    /// </summary>
    internal static unsafe void bdn(std.CutObjectList* self, std.CutObjectList.iterator _Where, uint _Count, CCutObject* _Val)
    {
        CCutObject value;
        bar(&value, _Val);
        byte* first = *(byte**)((byte*)self + 12), last = *(byte**)((byte*)self + 16);
        byte* where = *(byte**)((byte*)&_Where + 4);
        uint size = bct(self), capacity = bcm(self);
        if (_Count > capacity - size)
        {
            if (bcu(self) - size < _Count)
            {
                bdp();
            }
            std.CutObjectList grown;
            bdk(&grown, Math.Max(size + _Count, capacity + capacity / 2u));
            CCutObject* end = bgb(self, (CCutObject*)first, (CCutObject*)where, *(CCutObject**)((byte*)&grown + 12));
            end = bgb(self, (CCutObject*)where, (CCutObject*)last, (CCutObject*)((byte*)end + _Count * 32u));
            if (first != null)
            {
                bdl(self, (CCutObject*)first, (CCutObject*)last);
                delete(first);
            }
            where = *(byte**)((byte*)&grown + 12) + (where - first);
            *(byte**)((byte*)self + 12) = *(byte**)((byte*)&grown + 12);
            *(byte**)((byte*)self + 20) = *(byte**)((byte*)&grown + 20);
            last = (byte*)end - _Count * 32u;
        }
        else
        {
            bge((CCutObject*)where, (CCutObject*)last, (CCutObject*)(last + _Count * 32u));
        }
        for (uint i = 0; i < _Count; i++)
        {
            bha((std.CutObjectListAllocator*)((byte*)self + 8), (CCutObject*)(where + i * 32u), &value);
        }
        *(byte**)((byte*)self + 16) = last + _Count * 32u;
    }
}

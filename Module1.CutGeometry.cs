/*
 * Reads and manages raw 32-bit memory. Containers keep their first, last and end-of-storage
 * pointers at offsets 12, 16 and 20, and hold elements of 4, 8, 32 or 40 bytes. Sizes come from
 * pointer spans, and indexes are checked as unsigned against _invalid_parameter_noinfo. The
 * 40-byte points hold five doubles; comparisons scale offsets 0 and 8 by an integer precision and
 * truncate, and Intersect solves for a point on the line through two points. Handles keep a count
 * at offset 4 that is raised only when nonnegative and lowered only when positive, with cleanup
 * calls when it reaches zero. CutObjectList assignment builds on bdk and the element copiers bga
 * and bge, while teardown routines run a per-element call, pass the block on and zero the three
 * pointers.
 */
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;

internal partial class Module1 {

/// <summary>
/// The count is the byte distance between the pointers at offsets 24 and 20 of self (fields 16 and
/// 12 of the container at offset 8), shifted right by 3 for 8-byte entries; the subtraction happens
/// before the shift. Example: first 0x1000 and last 0x1028 give 40 bytes and a count of 5.
/// </summary>
internal static unsafe int
GetEntryCount(PT.fe* self) {
  return *(int*)((byte*)self + 8 + 16) - *(int*)((byte*)self + 8 + 12) >> 3;
}

internal static unsafe WI.Simple.ez*
GetEntryAt(PT.fe* self, int i) {
  
  // Casting both sides to uint turns a negative index into a huge value, so -1 becomes 0xFFFFFFFF
  // and fails the same check as an index at or past the count.
  if ((uint)i >= (uint)(*(int*)((byte*)self + 8 + 16) - *(int*)((byte*)self + 8 + 12) >> 3)) {
    _invalid_parameter_noinfo();
  }
  
  // The address is the first pointer plus i times 8; with first 0x1000 and i 3 it is 0x1018.
  return (WI.Simple.ez*)(i * 8 + *(int*)((byte*)self + 8 + 12));
}

/// <summary>
/// Hands back the same address under another pointer type; nothing is read.
/// </summary>
internal static unsafe cdl.ff*
bbt(PT.fb* self) {
  return (cdl.ff*)self;
}

/// <summary>
/// Points are 40 bytes each, so the byte span is divided by 40; a 200-byte span holds 5 points.
/// </summary>
internal static unsafe int
GetPointCount(PT.fg* self) {
  return (*(int*)((byte*)self + 8 + 16) - *(int*)((byte*)self + 8 + 12)) / 40;
}

/// <summary>
/// Byte 32 marks the point list as closed; GetNextPoint and GetNextPointConst use it to wrap to
/// point 0.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsClosed(PT.fg* self) {
  return *((byte*)self + 32) != 0;
}

/// <summary>
/// Same unsigned bounds test as GetEntryAt, with a 40-byte stride: with first 0x2000, index 2
/// yields 0x2050.
/// </summary>
internal static unsafe WI.Simple.Point*
GetPointAt(PT.fg* self, int i) {
  
  if ((uint)i >= (uint)((*(int*)((byte*)self + 8 + 16) - *(int*)((byte*)self + 8 + 12)) / 40)) {
    _invalid_parameter_noinfo();
  }
  
  return (WI.Simple.Point*)(i * 40 + *(int*)((byte*)self + 8 + 12));
}

/// <summary>
/// Returns point i+1 while i is below the last index. Past that, a closed list gives point 0 and an
/// open list gives point i itself. With 4 points, i 1 gives point 2, and i 3 gives point 0 when
/// closed and point 3 when open.
/// </summary>
internal static unsafe WI.Simple.Point*
GetNextPoint(PT.fg* self, int i) {
  PT.fq* current;
  PT.fq* wrapped;
  PT.fq* following;
  int next;
  
  std.fr* points = (std.fr*)((byte*)self + 8);
  // Count minus one is the last valid index; on an empty list it is -1, so no nonnegative i takes
  // this branch. A negative i does take it: -1 yields point 0.
  if (i < (*(int*)((byte*)points + 16) - *(int*)((byte*)points + 12)) / 40 - 1) {
    next = i + 1;
    following = (PT.fq*)((byte*)self + 8);
    if ((uint)next >= (uint)((*(int*)((byte*)following + 16) - *(int*)((byte*)following + 12)) / 40)) {
      _invalid_parameter_noinfo();
    }
    
    return (WI.Simple.Point*)(next * 40 + *(int*)((byte*)following + 12));
  }
  
  
  // The wrap ignores how far i is past the end: any i of count-1 or more returns point 0 on a
  // closed list. An empty closed list fails the 0 >= count check.
  if (*((byte*)self + 32) != 0) {
    wrapped = (PT.fq*)((byte*)self + 8);
    if (0u >= (uint)((*(int*)((byte*)wrapped + 16) - *(int*)((byte*)wrapped + 12)) / 40)) {
      _invalid_parameter_noinfo();
    }
    return (WI.Simple.Point*)(*(int*)((byte*)wrapped + 12));
  }
  
  // On an open list the last index maps to itself, and an i beyond it fails the unsigned bounds
  // check.
  current = (PT.fq*)((byte*)self + 8);
  if ((uint)i >= (uint)((*(int*)((byte*)current + 16) - *(int*)((byte*)current + 12)) / 40)) {
    _invalid_parameter_noinfo();
  }
  
  return (WI.Simple.Point*)(i * 40 + *(int*)((byte*)current + 12));
}

/// <summary>
/// Reads the 32-bit word at the start of self and returns it as a pointer.
/// </summary>
internal static unsafe WI.Simple.fh*
bbz(cdl.ff* self) {
  return (WI.Simple.fh*)(*(int*)self);
}

/// <summary>
/// Same read as bbz, typed as WI.Simple.fi*.
/// </summary>
internal static unsafe WI.Simple.fi*
bcb(cdl.fd* self) {
  return (WI.Simple.fi*)(*(int*)self);
}

/// <summary>
/// The stored pointer goes to bfb, which lowers the count at offset 4 of the target and runs
/// cleanup when that count reaches zero; the slot in self keeps its value.
/// </summary>
internal static unsafe void
bce(cdl.es* self) {
  bfb((WI.Simple.et*)(*(int*)self));
}

/// <summary>
/// Returns the stored pointer without changing its count.
/// </summary>
internal static unsafe WI.Simple.et*
bcf(cdl.es* self) {
  return (WI.Simple.et*)(*(int*)self);
}

/// <summary>
/// Detaches the stored handle: lowers the count at offset 4 when it is positive, clears the slot
/// and returns the old value. Unlike bfb, reaching zero here runs no cleanup. Example: a count of 1
/// becomes 0 and the object stays allocated.
/// </summary>
internal static unsafe WI.Simple.et*
bcg(cdl.es* self) {
  int count;
  cdl.proxy_base* proxy;
  uint handle;
  
  handle = (uint)(*(int*)self);
  
  if (handle != 0u) {
    proxy = (cdl.proxy_base*)handle;
    
    count = *(int*)((byte*)proxy + 4);
    
    if (count > 0) {
      *(int*)((byte*)proxy + 4) = count - 1;
    }
  }
  
  int result = *(int*)self;
  *(int*)self = 0;
  return (WI.Simple.et*)result;
}

/// <summary>
/// Assigns the 32-byte elements of _Right to self and returns self. The case depends on the new
/// size compared with the current size and capacity: reuse the live elements, extend into spare
/// capacity, or drop the storage and allocate anew.
/// </summary>
internal static unsafe std.CutObjectList*
bck(std.CutObjectList* self, std.CutObjectList* _Right) {
  
  // Assigning a list to itself changes nothing.
  if (self != _Right) {
    int rightLast = *(int*)((byte*)_Right + 16);
    
    int rightFirst = *(int*)((byte*)_Right + 12);
    
    int newSize = rightLast - rightFirst >> 5;
    
    // An empty source goes to bdh alone, and no element is copied.
    if (newSize == 0) {
      bdh(self);
    } else {
      int myLast = *(int*)((byte*)self + 16);
      
      int myFirst = *(int*)((byte*)self + 12);
      
      int oldSize = myLast - myFirst >> 5;
      
      // Example: old size 5, new size 3. The three source elements are copied over the first
      // three, and the range from copiedEnd to the old last, two elements, is passed to bdl.
      if ((uint)newSize <= (uint)oldSize) {
        CCutObject* copiedEnd = bga((CCutObject*)rightFirst, (CCutObject*)rightLast, (CCutObject*)myFirst);
        
        // After the tail goes to bdl, last is reset to first plus the source size times 32, so the
        // size matches _Right.
        bdl(self, copiedEnd, (CCutObject*)(*(int*)((byte*)self + 16)));
        
        *(int*)((byte*)self + 16) = (*(int*)((byte*)_Right + 16) - *(int*)((byte*)_Right + 12) >> 5) * 32 + *(int*)((byte*)self + 12);
      } else {
        // Capacity is 0 when first is null, otherwise (end − first) >> 5.
        int capacity;
        if (myFirst == 0) {
          capacity = 0;
        } else {
          capacity = *(int*)((byte*)self + 20) - myFirst >> 5;
        }
        
        // Example: old size 2, new size 5, capacity 8. bga copies source elements 0 and 1 over the
        // live ones, and bgb receives the remaining three, from middle to _Right's last, with the
        // old last as destination; its return becomes the new last.
        if ((uint)newSize <= (uint)capacity) {
          int source = *(int*)((byte*)_Right + 12);
          CCutObject* middle = (CCutObject*)(oldSize * 32 + source);
          
          bga((CCutObject*)source, middle, (CCutObject*)myFirst);
          *(int*)((byte*)self + 16) = (int)bgb(self, middle, (CCutObject*)(*(int*)((byte*)_Right + 16)), (CCutObject*)(*(int*)((byte*)self + 16)));
        } else {
          // When capacity is short, the old elements go to bdl and the block is deleted before bdk
          // resets the pointers and allocates room for exactly the new count.
          if (myFirst != 0) {
            bdl(self, (CCutObject*)myFirst, (CCutObject*)myLast);
            
            delete((void*)(*(int*)((byte*)self + 12)));
          }
          
          uint count = (uint)(*(int*)((byte*)_Right + 16) - *(int*)((byte*)_Right + 12) >> 5);
          // bdk returns false only for a zero count, which this branch never passes since an empty
          // source was handled earlier. On true, bgb fills the new block from _Right's first
          // element.
          if (bdk(self, count)) {
            *(int*)((byte*)self + 16) = (int)bgb(self, (CCutObject*)(*(int*)((byte*)_Right + 12)), (CCutObject*)(*(int*)((byte*)_Right + 16)), (CCutObject*)(*(int*)((byte*)self + 12)));
          }
        }
      }
    }
  }
  
  return self;
}

/// <summary>
/// Capacity in elements: a null first pointer gives 0, otherwise an end-of-storage span of 256
/// bytes gives 8.
/// </summary>
internal static unsafe uint
bcm(std.CutObjectList* self) {
  uint first = (uint)(*(int*)((byte*)self + 12));
  int capacity;
  
  
  if (first == 0u) {
    capacity = 0;
  } else {
    capacity = *(int*)((byte*)self + 20) - (int)first >> 5;
  }
  
  
  return (uint)capacity;
}

/// <summary>
/// Builds a begin iterator: word 0 is the list's own first word and word 1 is the first element
/// pointer. The check requires first ≤ last compared as unsigned; word 0 is cleared before it.
/// </summary>
internal static unsafe std.CutObjectList.const_iterator*
bcn(std.CutObjectList* self, std.CutObjectList.const_iterator* result) {
  CCutObject* first = (CCutObject*)(*(int*)((byte*)self + 12));
  *(int*)result = 0;
  
  if (!((uint)first <= (uint)(*(int*)((byte*)self + 16)))) {
    _invalid_parameter_noinfo();
  }
  
  *(int*)result = *(int*)self;
  *(int*)((byte*)result + 4) = (int)first;
  return result;
}

/// <summary>
/// Same steps as the const overload above, typed as a mutable iterator.
/// </summary>
internal static unsafe std.CutObjectList.iterator*
bcn(std.CutObjectList* self, std.CutObjectList.iterator* result) {
  CCutObject* first = (CCutObject*)(*(int*)((byte*)self + 12));
  *(int*)result = 0;
  
  if (!((uint)first <= (uint)(*(int*)((byte*)self + 16)))) {
    _invalid_parameter_noinfo();
  }
  
  *(int*)result = *(int*)self;
  *(int*)((byte*)result + 4) = (int)first;
  return result;
}

/// <summary>
/// End iterator with the same two words as bcn, except that word 1 is the last pointer, one past
/// the final element.
/// </summary>
internal static unsafe std.CutObjectList.const_iterator*
bco(std.CutObjectList* self, std.CutObjectList.const_iterator* result) {
  CCutObject* last = (CCutObject*)(*(int*)((byte*)self + 16));
  *(int*)result = 0;
  
  if (!((uint)(*(int*)((byte*)self + 12)) <= (uint)last)) {
    _invalid_parameter_noinfo();
  }
  
  *(int*)result = *(int*)self;
  *(int*)((byte*)result + 4) = (int)last;
  return result;
}

/// <summary>
/// Same steps as the const overload above, typed as a mutable iterator.
/// </summary>
internal static unsafe std.CutObjectList.iterator*
bco(std.CutObjectList* self, std.CutObjectList.iterator* result) {
  CCutObject* last = (CCutObject*)(*(int*)((byte*)self + 16));
  *(int*)result = 0;
  
  if (!((uint)(*(int*)((byte*)self + 12)) <= (uint)last)) {
    _invalid_parameter_noinfo();
  }
  
  *(int*)result = *(int*)self;
  *(int*)((byte*)result + 4) = (int)last;
  return result;
}

/// <summary>
/// Size in elements is (last − first) &gt;&gt; 5; a 96-byte span gives 3.
/// </summary>
internal static unsafe uint
bct(std.CutObjectList* self) {
  return (uint)(*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12) >> 5);
}

/// <summary>
/// The constant is 2^27 − 1, the largest count whose byte size, count × 32, stays below 2^32; bdk
/// tests requests against the same value.
/// </summary>
internal static unsafe uint
bcu(std.CutObjectList* self) {
  return 134217727u;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
bcv(std.CutObjectList* self) {
  // Masking with -32 clears the low five bits, so any span under 32 bytes, including 0, counts as
  // empty, while 32 or more does not.
  return ((*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12)) & -32) == 0;
}

/// <summary>
/// Returns result as passed; nothing is written to it.
/// </summary>
internal static unsafe std.CutObjectListAllocator*
bcw(std.CutObjectList* self, std.CutObjectListAllocator* result) {
  return result;
}

internal static unsafe CCutObject*
bcy(std.CutObjectList* self, uint _Pos) {
  
  // Bounds test against the element count; _Pos is already unsigned, so negative values cannot
  // occur.
  if (_Pos >= (uint)(*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12) >> 5)) {
    _invalid_parameter_noinfo();
  }
  
  return (CCutObject*)((int)(_Pos * 32u) + *(int*)((byte*)self + 12));
}

/// <summary>
/// Same check and address as bcy: position 4 maps to first + 128.
/// </summary>
internal static unsafe CCutObject*
ctd(std.CutObjectList* self, uint _Pos) {
  
  if (_Pos >= (uint)(*(int*)((byte*)self + 16) - *(int*)((byte*)self + 12) >> 5)) {
    _invalid_parameter_noinfo();
  }
  
  return (CCutObject*)((int)(_Pos * 32u) + *(int*)((byte*)self + 12));
}

/// <summary>
/// Forwards its arguments unchanged to bdj.
/// </summary>
internal static unsafe void
bdd(std.CutObjectList* self, uint _Count, CCutObject* _Val) {
  bdj(self, _Count, _Val);
}

/// <summary>
/// Forwards its arguments unchanged to bdn.
/// </summary>
internal static unsafe void
bde(std.CutObjectList* self, std.CutObjectList.iterator _Where, uint _Count, CCutObject* _Val) {
  bdn(self, _Where, _Count, _Val);
}

/// <summary>
/// Pairs elements from both ends and passes each pair to bgt, moving inward. With four elements A B
/// C D the pairs are (A, D) then (B, C). With three, the pair is (A, C), and then the pointers meet
/// at B, which is left alone. An empty range does nothing.
/// </summary>
internal static unsafe void
bdf(std.CutObjectList* self, CCutObject* _First, CCutObject* _Last) {
  
  if (_First != _Last) {
    do {
      // Last is stepped back before use because it starts one past the final element.
      _Last = (CCutObject*)((byte*)_Last - 32);
      if (_First == _Last) {
        break;
      }
      
      bgt(_First, _Last);
      _First = (CCutObject*)((byte*)_First + 32);
    } while (_First != _Last);
  }
}

/// <summary>
/// Prepares storage for a CutObjectList. The three pointers are zeroed first, so a zero request
/// leaves an empty list and returns false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
bdk(std.CutObjectList* self, uint _Capacity) {
  
  *(int*)((byte*)self + 12) = 0;
  
  *(int*)((byte*)self + 16) = 0;
  
  *(int*)((byte*)self + 20) = 0;
  
  if (_Capacity == 0u) {
    return false;
  }
  
  // Requests above 134217727 reach bdp before any allocation.
  if (134217727u < _Capacity) {
    bdp();
  }
  
  // Example: capacity 3 stored at 0x2000 gives first and last 0x2000 and end of storage 0x2060, so
  // the size is 0 and the capacity 3.
  CCutObject* storage = ben((std.CutObjectListAllocator*)((byte*)self + 8), _Capacity);
  
  *(int*)((byte*)self + 12) = (int)storage;
  
  *(int*)((byte*)self + 16) = (int)storage;
  
  *(int*)((byte*)self + 20) = (int)_Capacity * 32 + (int)storage;
  return true;
}

internal static unsafe std.ep*
azz(std.ep* self, std.CutObjectListAllocator* _Al) {
  void* memory = @new(4u);
  std._Aux_cont* container;
  std._Aux_cont* allocated = (std._Aux_cont*)memory;
  bool constructed = false;
  try {
    if (memory != null) {
      *(int*)memory = (int)self;
      container = (std._Aux_cont*)memory;
    } else {
      container = null;
    }
    constructed = true;
  } finally {
    // The block is deleted only if control leaves the try before constructed is set.
    if (!constructed) {
      delete((void*)allocated, memory);
    }
  }
  *(int*)self = (int)container;
  return self;
}

/// <summary>
/// Same steps as azz, for std.eo.
/// </summary>
internal static unsafe std.eo*
bds(std.eo* self, std.CutObjectListAllocator* _Al) {
  void* memory = @new(4u);
  std._Aux_cont* container;
  std._Aux_cont* allocated = (std._Aux_cont*)memory;
  bool constructed = false;
  try {
    if (memory != null) {
      *(int*)memory = (int)self;
      container = (std._Aux_cont*)memory;
    } else {
      container = null;
    }
    constructed = true;
  } finally {
    if (!constructed) {
      delete((void*)allocated, memory);
    }
  }
  *(int*)self = (int)container;
  return self;
}

/// <summary>
/// Same steps as azz, for std.eo.
/// </summary>
[SpecialName]
internal static unsafe std.eo*
bds(std.eo* self, std.eo* _Right) {
  void* memory = @new(4u);
  std._Aux_cont* container;
  std._Aux_cont* allocated = (std._Aux_cont*)memory;
  bool constructed = false;
  try {
    if (memory != null) {
      *(int*)memory = (int)self;
      container = (std._Aux_cont*)memory;
    } else {
      container = null;
    }
    constructed = true;
  } finally {
    if (!constructed) {
      delete((void*)allocated, memory);
    }
  }
  *(int*)self = (int)container;
  return self;
}

/// <summary>
/// Returns self without reading other.
/// </summary>
internal static unsafe std.eo*
bdt(std.eo* self, std.eo* other) {
  return self;
}

/// <summary>
/// Frees the block whose address sits in self's first word, as set by bds.
/// </summary>
internal static unsafe void
bdu(std.eo* self) {
  delete((void*)(*(int*)self));
}

/// <summary>
/// Zeroes all five doubles of a 40-byte point, at offsets 0 through 32.
/// </summary>
internal static unsafe WI.Simple.Point*
Point_Point(WI.Simple.Point* self) {
  
  *(double*)self = 0.0;
  
  *(double*)((byte*)self + 8) = 0.0;
  
  *(double*)((byte*)self + 32) = 0.0;
  
  *(double*)((byte*)self + 24) = 0.0;
  
  *(double*)((byte*)self + 16) = 0.0;
  return self;
}

/// <summary>
/// Copies all five doubles, including offsets 16 to 32.
/// </summary>
[SpecialName]
internal static unsafe WI.Simple.Point*
Point_Assign(WI.Simple.Point* self, WI.Simple.Point* v) {
  
  *(double*)self = *(double*)v;
  
  *(double*)((byte*)self + 8) = *(double*)((byte*)v + 8);
  
  *(double*)((byte*)self + 16) = *(double*)((byte*)v + 16);
  
  *(double*)((byte*)self + 24) = *(double*)((byte*)v + 24);
  
  *(double*)((byte*)self + 32) = *(double*)((byte*)v + 32);
  return self;
}

/// <summary>
/// True when the value at offset 16 is strictly within 0.001 of zero: 0.0005 passes, while 0.001
/// and -0.002 do not.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsFlat(WI.Simple.Point* self) {
  int flat;
  
  if (Math.Abs(*(double*)((byte*)self + 16)) < 0.001) {
    flat = 1;
  } else {
    flat = 0;
  }
  
  return flat != 0;
}

/// <summary>
/// Compares the values at offset 8 at nPrecision, and only when self passes the IsFlat test;
/// otherwise the result is false. The casts truncate toward zero. With nPrecision 100, 1.239 and
/// 1.231 both become 123 and match, and -0.009 and 0.009 both become 0.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsSameY(WI.Simple.Point* self, WI.Simple.Point* v, int nPrecision) {
  int flat;
  
  if (Math.Abs(*(double*)((byte*)self + 16)) < 0.001) {
    flat = 1;
  } else {
    flat = 0;
  }
  
  int result = 0;
  if (flat != 0) {
    double scale = nPrecision;
    
    if ((int)(*(double*)((byte*)self + 8) * scale) == (int)(*(double*)((byte*)v + 8) * scale)) {
      result = 1;
    }
  }
  
  return result != 0;
}

/// <summary>
/// As IsSameY, but compares the values at offset 0.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsSameX(WI.Simple.Point* self, WI.Simple.Point* v, int nPrecision) {
  int flat;
  
  if (Math.Abs(*(double*)((byte*)self + 16)) < 0.001) {
    flat = 1;
  } else {
    flat = 0;
  }
  
  int result = 0;
  if (flat != 0) {
    double scale = nPrecision;
    
    if ((int)(scale * *(double*)self) == (int)(*(double*)v * scale)) {
      result = 1;
    }
  }
  
  return result != 0;
}

/// <summary>
/// Unlike IsSameX and IsSameY, this method has no IsFlat test. AXIS.X compares offset 0 and every
/// other axis value compares offset 8, each after scaling by nPrecision and truncating. At 10, 2.57
/// and 2.51 both become 25 and match.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsSameOnAxis(WI.Simple.Point* self, WI.Simple.AXIS axis, WI.Simple.Point* v, int nPrecision) {
  double scale;
  bool equal;
  
  if (axis == WI.Simple.AXIS.X) {
    scale = nPrecision;
    
    equal = (int)(scale * *(double*)self) == (int)(*(double*)v * scale);
    
  } else { 
    
    scale = nPrecision;
    
    equal = (int)(*(double*)((byte*)self + 8) * scale) == (int)(*(double*)((byte*)v + 8) * scale);
    
  }
  
  return equal;
}

/// <summary>
/// True when self's truncated scaled coordinate is at most v's. Because of truncation, at precision
/// 10 a self of 1.29 and a v of 1.21 both become 12, and the result is true.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsNotGreaterOnAxis(WI.Simple.Point* self, WI.Simple.AXIS axis, WI.Simple.Point* v, int nPrecision) {
  double scale;
  bool notGreater;
  
  if (axis == WI.Simple.AXIS.X) {
    scale = nPrecision;
    
    int xResult;
    if ((int)(scale * *(double*)self) > (int)(*(double*)v * scale)) {
      xResult = 0;
    } else {
      xResult = 1;
    }
    
    notGreater = xResult != 0;
    
  } else { 
    
    scale = nPrecision;
    
    int yResult;
    if ((int)(*(double*)((byte*)self + 8) * scale) > (int)(*(double*)((byte*)v + 8) * scale)) {
      yResult = 0;
    } else {
      yResult = 1;
    }
    
    notGreater = yResult != 0;
    
  }
  
  return notGreater;
}

/// <summary>
/// Inclusive range test on the chosen axis after scaling and truncation: with precision 100, a self
/// of 0.5 lies within v1 0.2 and v2 0.5. v1 must hold the lower bound; when v1's value exceeds
/// v2's, the result is false.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsWithin(WI.Simple.Point* self, WI.Simple.AXIS axis, WI.Simple.Point* v1, WI.Simple.Point* v2, int nPrecision) {
  
  double scale;
  bool inside;
  int y;
  
  
  if (axis == WI.Simple.AXIS.X) {
    scale = nPrecision;
    
    int x = (int)(scale * *(double*)self);
    
    if (x >= (int)(*(double*)v1 * scale) && x <= (int)(*(double*)v2 * scale)) {
      inside = true;
    } else {
      inside = false;
    }
    
  } else { 
    
    scale = nPrecision;
    
    y = (int)(*(double*)((byte*)self + 8) * scale);
    
    if (y >= (int)(*(double*)((byte*)v1 + 8) * scale) && y <= (int)(*(double*)((byte*)v2 + 8) * scale)) {
      inside = true;
    } else {
      inside = false;
    }
    
  }
  
  
  return inside;
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsWithinReversed(WI.Simple.Point* self, WI.Simple.AXIS axis, WI.Simple.Point* v1, WI.Simple.Point* v2, int nPrecision) {
  // Swaps v1 and v2, so a range given high end first is tested the same way.
  return IsWithin(self, axis, v2, v1, nPrecision);
}

[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
IsSameXY(WI.Simple.Point* self, WI.Simple.Point* v) {
  
  int same;
  
  // The tolerance is double machine epsilon, used as an absolute bound on offsets 0 and 8; offsets
  // 16 to 32 are not compared. For magnitudes of 1 or more, adjacent doubles are at least that far
  // apart, so only equal values pass.
  if (Math.Abs(*(double*)self - *(double*)v) < 2.220446049250313e-16 && Math.Abs(*(double*)((byte*)self + 8) - *(double*)((byte*)v + 8)) < 2.220446049250313e-16) {
    same = 1;
    
  } else {
    same = 0;
  }
  
  return same != 0;
}

/// <summary>
/// Finds the point on the line through v1 and v2 that shares self's coordinate on the other axis.
/// AXIS.X keeps self's offset-8 value and solves for offset 0; any other axis keeps offset 0 and
/// solves for offset 8. The result's offsets 16 to 32 stay zero.
/// </summary>
internal static unsafe WI.Simple.Point*
Intersect(WI.Simple.Point* self, WI.Simple.Point* result, WI.Simple.AXIS axis, WI.Simple.Point* v1, WI.Simple.Point* v2) {
  
  double dx;
  double lineA;
  double lineC;
  double dy;
  
  *(double*)result = 0.0;
  
  *(double*)((byte*)result + 8) = 0.0;
  
  *(double*)((byte*)result + 32) = 0.0;
  
  *(double*)((byte*)result + 24) = 0.0;
  
  *(double*)((byte*)result + 16) = 0.0;
  if (axis == WI.Simple.AXIS.X) {
    *(double*)((byte*)result + 8) = *(double*)((byte*)self + 8);
    
  } else { 
    *(double*)result = *(double*)self;
    
  }
  
  
  
  // The line is written as A·x + dx·y = C, with A = −dy and C = dx·y1 − x1·dy, which holds at v1.
  dy = *(double*)((byte*)v2 + 8) - *(double*)((byte*)v1 + 8);
  
  dx = *(double*)v2 - *(double*)v1;
  lineA = -dy;
  lineC = dx * *(double*)((byte*)v1 + 8) - *(double*)v1 * dy;
  
  // Example: v1 (0,0), v2 (4,2), AXIS.X and self's offset-8 value 1 give dy 2, dx 4, A -2 and C 0.
  // So x = (0 − 1·4) / −2 = 2, and the result is (2,1).
  if (axis == WI.Simple.AXIS.X) {
    // A line with equal offset-8 values gives A = 0 and no single solution, so offset 0 is set to
    // 0; a NaN A fails both comparisons and does the same.
    if (lineA > 0.0 || lineA < 0.0) {
      *(double*)result = (lineC - *(double*)((byte*)result + 8) * dx) / lineA;
    } else {
      *(double*)result = 0.0;
    }
    
  } else { 
    
    // Likewise, a line with equal offset-0 values yields 0 for offset 8 on the other axis.
    if (dx > 0.0 || dx < 0.0) {
      *(double*)((byte*)result + 8) = (lineC - *(double*)result * lineA) / dx;
    } else {
      *(double*)((byte*)result + 8) = 0.0;
    }
    
  }
  
  return result;
}

/// <summary>
/// Passes the address at offset 4 of self, the word at offset 0 and the value 1 to cmr.
/// </summary>
internal static unsafe void
bef(std.fm* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

/// <summary>
/// Tears down a vector of 4-byte elements when storage exists. cni runs on each element from first
/// to last with the allocator at offset 8. cms then gets first and the capacity in elements, (end −
/// first) &gt;&gt; 2, and all three pointers are zeroed. With no storage, only the zeroing happens.
/// </summary>
internal static unsafe void
beg(std.fc* self) {
  WI.Simple.ey* item;
  uint first;
  WI.Simple.ey* last;
  std.fc* allocator;
  
  first = (uint)(*(int*)((byte*)self + 12));
  if (first != 0u) {
    last = (WI.Simple.ey*)(*(int*)((byte*)self + 16));
    
    item = (WI.Simple.ey*)first;
    if (item != last) {
      allocator = (std.fc*)((byte*)self + 8);
      do {
        cni((fv*)allocator, item);
        item = (WI.Simple.ey*)((byte*)item + 4);
      } while (item != last);
    }
    
    // first is read again from self for the cms call.
    first = (uint)(*(int*)((byte*)self + 12));
    cms((fv*)((byte*)self + 8), (WI.Simple.ey*)first, (uint)((int)((uint)(*(int*)((byte*)self + 20)) - first) >> 2));
  }
  
  *(int*)((byte*)self + 12) = 0;
  *(int*)((byte*)self + 16) = 0;
  *(int*)((byte*)self + 20) = 0;
}

/// <summary>
/// Same call shape as bef.
/// </summary>
internal static unsafe void
beh(std.fn* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

/// <summary>
/// Same next-point rule as GetNextPoint, including the wrap on a closed list.
/// </summary>
internal static unsafe WI.Simple.Point*
GetNextPointConst(PT.fg* self, int i) {
  PT.fq* current;
  PT.fq* wrapped;
  PT.fq* following;
  int next;
  
  std.fr* points = (std.fr*)((byte*)self + 8);
  if (i < (*(int*)((byte*)points + 16) - *(int*)((byte*)points + 12)) / 40 - 1) {
    next = i + 1;
    following = (PT.fq*)((byte*)self + 8);
    if ((uint)next >= (uint)((*(int*)((byte*)following + 16) - *(int*)((byte*)following + 12)) / 40)) {
      _invalid_parameter_noinfo();
    }
    
    return (WI.Simple.Point*)(next * 40 + *(int*)((byte*)following + 12));
  }
  
  
  if (*((byte*)self + 32) != 0) {
    wrapped = (PT.fq*)((byte*)self + 8);
    if (0u >= (uint)((*(int*)((byte*)wrapped + 16) - *(int*)((byte*)wrapped + 12)) / 40)) {
      _invalid_parameter_noinfo();
    }
    return (WI.Simple.Point*)(*(int*)((byte*)wrapped + 12));
  }
  
  current = (PT.fq*)((byte*)self + 8);
  if ((uint)i >= (uint)((*(int*)((byte*)current + 16) - *(int*)((byte*)current + 12)) / 40)) {
    _invalid_parameter_noinfo();
  }
  
  return (WI.Simple.Point*)(i * 40 + *(int*)((byte*)current + 12));
}

/// <summary>
/// Frees _Ptr with delete.
/// </summary>
internal static unsafe void
bem(std.CutObjectListAllocator* self, CCutObject* _Ptr, uint count) {
  delete((void*)_Ptr);
}

/// <summary>
/// Runs cni on each 4-byte element in [_First, _Last); no pointer of self is updated here.
/// </summary>
internal static unsafe void
ber(std.fc* self, WI.Simple.ey* _First, WI.Simple.ey* _Last) {
  WI.Simple.ey* item;
  item = _First;
  if (_First != _Last) {
    std.fc* allocator = (std.fc*)((byte*)self + 8);
    do {
      cni((fv*)allocator, item);
      item = (WI.Simple.ey*)((byte*)item + 4);
    } while (item != _Last);
  }
}

/// <summary>
/// Drops one reference: the count at offset 4 falls only when positive, and on reaching exactly
/// zero bfg and then cmn run on the same pointer. Example: 2 becomes 1 and the object stays, while
/// 1 becomes 0 and triggers both calls. A null pointer or a count of 0 or less changes nothing.
/// </summary>
internal static unsafe void
bey(WI.Simple.fi* pT) {
  if (pT != null) {
    int remaining;
    int count = *(int*)((byte*)pT + 4);
    
    bool released;
    if (count > 0) {
      remaining = count - 1;
      *(int*)((byte*)pT + 4) = remaining;
      released = remaining == 0;
    } else {
      released = false;
    }
    
    if (released) {
      bfg(pT);
      cmn((void*)pT);
    }
  }
}

/// <summary>
/// Frees _Ptr with delete.
/// </summary>
internal static unsafe void
bfa(std.ft* self, WI.Simple.Point* _Ptr, uint count) {
  delete((void*)_Ptr);
}

/// <summary>
/// Same release rule as bey, calling bau before cmn.
/// </summary>
internal static unsafe void
bfb(WI.Simple.et* pT) {
  if (pT != null) {
    int remaining;
    int count = *(int*)((byte*)pT + 4);
    
    bool released;
    if (count > 0) {
      remaining = count - 1;
      *(int*)((byte*)pT + 4) = remaining;
      released = remaining == 0;
    } else {
      released = false;
    }
    
    if (released) {
      bau((PT.eu*)pT);
      cmn((void*)pT);
    }
  }
}

internal static unsafe void
bfd(std.fy* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

internal static unsafe void
bfe(std.fz* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

/// <summary>
/// Same teardown as beg for 8-byte elements, using cnk per element and cmu with the capacity (end −
/// first) &gt;&gt; 3.
/// </summary>
internal static unsafe void
bfh(std.fp* self) {
  WI.Simple.ez* item;
  uint first;
  WI.Simple.ez* last;
  std.fp* allocator;
  
  first = (uint)(*(int*)((byte*)self + 12));
  if (first != 0u) {
    last = (WI.Simple.ez*)(*(int*)((byte*)self + 16));
    
    item = (WI.Simple.ez*)first;
    if (item != last) {
      allocator = (std.fp*)((byte*)self + 8);
      do {
        cnk((gc*)allocator, item);
        item = (WI.Simple.ez*)((byte*)item + 8);
      } while (item != last);
    }
    
    first = (uint)(*(int*)((byte*)self + 12));
    cmu((gc*)((byte*)self + 8), (WI.Simple.ez*)first, (uint)((int)((uint)(*(int*)((byte*)self + 20)) - first) >> 3));
  }
  
  *(int*)((byte*)self + 12) = 0;
  *(int*)((byte*)self + 16) = 0;
  *(int*)((byte*)self + 20) = 0;
}

internal static unsafe void
bfj(std.ga* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

/// <summary>
/// Same teardown for 40-byte points, using cnm per point and cmw with the capacity (end − first) /
/// 40.
/// </summary>
internal static unsafe void
bfk(std.fr* self) {
  WI.Simple.Point* item;
  uint first;
  WI.Simple.Point* last;
  std.fr* allocator;
  
  first = (uint)(*(int*)((byte*)self + 12));
  if (first != 0u) {
    last = (WI.Simple.Point*)(*(int*)((byte*)self + 16));
    
    item = (WI.Simple.Point*)first;
    if (item != last) {
      allocator = (std.fr*)((byte*)self + 8);
      do {
        cnm((gd*)allocator, item);
        item = (WI.Simple.Point*)((byte*)item + 40);
      } while (item != last);
    }
    
    first = (uint)(*(int*)((byte*)self + 12));
    cmw((gd*)((byte*)self + 8), (WI.Simple.Point*)first, (uint)((*(int*)((byte*)self + 20) - (int)first) / 40));
  }
  
  *(int*)((byte*)self + 12) = 0;
  *(int*)((byte*)self + 16) = 0;
  *(int*)((byte*)self + 20) = 0;
}

internal static unsafe void
bfm(std.gb* self) {
  cmr((fu*)((byte*)self + 4), *(int*)self, 1u);
}

/// <summary>
/// Runs cnk on each 8-byte element in the range, leaving self's pointers unchanged.
/// </summary>
internal static unsafe void
bfp(std.fp* self, WI.Simple.ez* _First, WI.Simple.ez* _Last) {
  WI.Simple.ez* item;
  item = _First;
  if (_First != _Last) {
    std.fp* allocator = (std.fp*)((byte*)self + 8);
    do {
      cnk((gc*)allocator, item);
      item = (WI.Simple.ez*)((byte*)item + 8);
    } while (item != _Last);
  }
}

/// <summary>
/// Runs cnm on each 40-byte point in the range, leaving self's pointers unchanged.
/// </summary>
internal static unsafe void
bfs(std.fr* self, WI.Simple.Point* _First, WI.Simple.Point* _Last) {
  WI.Simple.Point* item;
  item = _First;
  if (_First != _Last) {
    std.fr* allocator = (std.fr*)((byte*)self + 8);
    do {
      cnm((gd*)allocator, item);
      item = (WI.Simple.Point*)((byte*)item + 40);
    } while (item != _Last);
  }
}

/// <summary>
/// Walks [_First, _Last) forward, passing each destination slot and its source to bbc; one offset,
/// _Dest − _First, locates every destination. Returns the slot after the last one written: three
/// elements copied to 0x3000 give 0x3060.
/// </summary>
internal static unsafe CCutObject*
bga(CCutObject* _First, CCutObject* _Last, CCutObject* _Dest) {
  CCutObject* source;
  long offset;
  CCutObject* result = (CCutObject*)((((byte*)_Last - (byte*)_First) >> 5) * 32
   + (byte*)_Dest);
  
  source = _First;
  if (_First != _Last) {
    offset = (byte*)_Dest - (byte*)_First;
    do {
      bbc((CCutObject*)((byte*)source + offset), source);
      source = (CCutObject*)((byte*)source + 32);
    } while (source != _Last);
  }
  
  return result;
}

/// <summary>
/// Backward counterpart of bga: _Dest is the end of the destination, elements go from the last one
/// down, and the result is the start of the written range. Two elements with _Dest 0x4040 are
/// written starting at 0x4020, and 0x4000 is returned.
/// </summary>
internal static unsafe CCutObject*
bge(CCutObject* _First, CCutObject* _Last, CCutObject* _Dest) {
  CCutObject* source;
  long offset;
  CCutObject* result = (CCutObject*)((byte*)_Dest - (((byte*)_Last - (byte*)_First) >> 5) * 32
   );
  
  source = _Last;
  if (_First != _Last) {
    offset = (byte*)_Dest - (byte*)_Last;
    do {
      source = (CCutObject*)((byte*)source - 32);
      
      bbc((CCutObject*)((byte*)source + offset), source);
    } while (source != _First);
  }
  
  return result;
}

/// <summary>
/// Same setup as bdk for 4-byte elements, but the limit comes from cng on the allocator, an
/// oversized request calls bgs, and storage comes from cnf.
/// </summary>
[return: MarshalAs(UnmanagedType.U1)]
internal static unsafe bool
bgq(std.fc* self, uint _Capacity) {
  
  *(int*)((byte*)self + 12) = 0;
  
  *(int*)((byte*)self + 16) = 0;
  
  *(int*)((byte*)self + 20) = 0;
  
  if (_Capacity == 0u) {
    return false;
  }
  
  WI.Simple.ey* storage;
  std.fc* allocator = (std.fc*)((byte*)self + 8);
  if (cng((fv*)allocator) < _Capacity) {
    bgs();
  }
  
  storage = cnf((fv*)allocator, _Capacity, 0);
  
  *(int*)((byte*)self + 12) = (int)storage;
  
  *(int*)((byte*)self + 16) = (int)storage;
  
  *(int*)((byte*)self + 20) = (int)_Capacity * 4 + (int)storage;
  return true;
}

/// <summary>
/// Fills each 8-byte entry in [_First, _Last) with _Val. The word at offset 0 is a counted handle,
/// and the word at offset 4 is copied as is.
/// </summary>
internal static unsafe void
bgy(WI.Simple.ez* _First, WI.Simple.ez* _Last, WI.Simple.ez* _Val) {
  WI.Simple.fh* previous;
  int remaining;
  int previousCount;
  int handle;
  int count;
  int* valueExtra;
  
  if (_First != _Last) {
    valueExtra = (int*)((byte*)_Val + 4);
    do {
      // An entry that is _Val itself keeps its handle; only its second word is rewritten.
      if (_First != _Val) {
        previous = (WI.Simple.fh*)(*(int*)_First);
        
        handle = *(int*)_Val;
        
        *(int*)_First = handle;
        
        // The new handle is counted before the old one is released. When both are the same handle
        // with count 1, the count goes to 2 and back to 1, so no cleanup runs.
        if (handle != 0) {
          cdl.proxy_base* proxy = (cdl.proxy_base*)handle;
          
          count = *(int*)((byte*)proxy + 4);
          if (count >= 0) {
            *(int*)((byte*)proxy + 4) = count + 1;
          }
        }
        
        if (previous != null) {
          previousCount = *(int*)((byte*)previous + 4);
          
          bool released;
          if (previousCount > 0) {
            remaining = previousCount - 1;
            *(int*)((byte*)previous + 4) = remaining;
            released = remaining == 0;
          } else {
            released = false;
          }
          
          // At zero, bff runs on the old handle and then cmn.
          if (released) {
            bff(previous);
            cmn((void*)previous);
          }
        }
      }
      
      *(int*)((byte*)_First + 4) = *valueExtra;
      _First = (WI.Simple.ez*)((byte*)_First + 8);
    } while (_First != _Last);
  }
}

/// <summary>
/// Copies the five doubles of _Val into _Ptr when _Ptr is not null; the finally deletes only if the
/// try is left before constructed is set.
/// </summary>
internal static unsafe void
bgz(std.ft* self, WI.Simple.Point* _Ptr, WI.Simple.Point* _Val) {
  WI.Simple.Point* target;
  void* memory = (void*)_Ptr;
  target = _Ptr;
  
  bool constructed = false;
  try {
    if (_Ptr != null) {
      *(double*)_Ptr = *(double*)_Val;
      
      *(double*)((byte*)_Ptr + 8) = *(double*)((byte*)_Val + 8);
      
      *(double*)((byte*)_Ptr + 16) = *(double*)((byte*)_Val + 16);
      
      *(double*)((byte*)_Ptr + 24) = *(double*)((byte*)_Val + 24);
      
      *(double*)((byte*)_Ptr + 32) = *(double*)((byte*)_Val + 32);
    }
    constructed = true;
  } finally {
    if (!constructed) {
      delete((void*)target, memory);
    }
  }
}

/// <summary>
/// Same guard as bgz, around bar(_Ptr, _Val).
/// </summary>
internal static unsafe void
bha(std.CutObjectListAllocator* self, CCutObject* _Ptr, CCutObject* _Val) {
  CCutObject* target;
  void* memory = (void*)_Ptr;
  target = _Ptr;
  
  bool constructed = false;
  try {
    if (_Ptr != null) {
      bar(_Ptr, _Val);
    }
    constructed = true;
  } finally {
    if (!constructed) {
      delete((void*)target, memory);
    }
  }
}

/// <summary>
/// Runs bbh on self, deletes self when bit 0 of flags is set, and returns the self address either
/// way.
/// </summary>
internal static unsafe void*
bhb(WI.Simple.ey* self, uint flags) {
  
  bbh((PT.fa*)self);
  
  if ((flags & 1u) != 0u) {
    delete((void*)self);
  }
  return (void*)self;
}

/// <summary>
/// Same steps as bhb, with bbi.
/// </summary>
internal static unsafe void*
bhc(WI.Simple.ez* self, uint flags) {
  
  bbi((PT.fb*)self);
  
  if ((flags & 1u) != 0u) {
    delete((void*)self);
  }
  return (void*)self;
}

/// <summary>
/// Copies the handle in p's first word into self and adds one to its count at offset 4 when that
/// count is 0 or more. A negative count is left as is, matching the release paths, which only lower
/// positive counts.
/// </summary>
[SpecialName]
internal static unsafe WI.Simple.ey*
bhh(WI.Simple.ey* self, WI.Simple.ey* p) {
  int handle;
  cdl.proxy_base* proxy;
  int count;
  
  handle = *(int*)p;
  
  *(int*)self = handle;
  
  if (handle != 0) {
    proxy = (cdl.proxy_base*)handle;
    
    count = *(int*)((byte*)proxy + 4);
    if (count >= 0) {
      *(int*)((byte*)proxy + 4) = count + 1;
    }
  }
  return self;
}
} /* module Module1 */

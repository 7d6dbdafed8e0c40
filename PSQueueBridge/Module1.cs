/*
 * Connects native cutter structures to managed PSQueueNet.Cutting objects. Each native
 * CCutterBase, CColorAction and CColorActionInterface keeps a 32-bit GCHandle value at offset 4,
 * and most methods here turn it back into the managed object with GCHandle.FromIntPtr and a cast.
 * Getters and setters then read or write that object's resolution, sorting, registration,
 * weed-border and color-action settings. Copy construction points two native objects at one
 * managed cutter, so later setter calls through either pointer change the same settings.
 */
using System;
using ATL;
using msclr;
using static Module1;

namespace PSQueueBridge
{
    internal unsafe partial class Module1
    {
        /// <summary>
        /// Builds target from source. The target's new gcroot roots the same managed cutter, which
        /// the source keeps, and the remaining fields are copied across.
        /// </summary>
        internal static CCutterBase* CCutterBase_CCutterBase(CCutterBase* target, CCutterBase* source)
        {
            // The int at offset 4 holds the GCHandle of source's managed cutter as a 32-bit value,
            // which is widened to IntPtr before FromIntPtr resolves it.
            var ptr = *(int*)((byte*)source + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // The cast throws InvalidCastException if the handle holds an object of another type,
            // and the same holds for each handle cast below.
            var otherObj = (PSQueueNet.Cutting.CutterBase)handle.Target;

            // Both native objects then reach one managed cutter, so a setter such as
            // CCutterBase_SetXResolution called on target also changes what source reads, and the
            // reverse.
            CutterBaseRoot_Construct(
                (gcroot*)((byte*)target + 4), otherObj);

            *(uint*)((byte*)target + 8) = *(uint*)((byte*)source + 8);
            *(uint*)((byte*)target + 12) = *(uint*)((byte*)source + 12);
            *(uint*)((byte*)target + 16) = *(uint*)((byte*)source + 16);
            *(uint*)((byte*)target + 20) = *(uint*)((byte*)source + 20);
            *(uint*)((byte*)target + 24) = *(uint*)((byte*)source + 24);
            // The block at offset 28 is copy-constructed through
            // CColorActionInterface_CColorActionInterface instead of being copied word by word,
            // and it spans bytes 28 to 35 because the next plain word sits at 36. Offset 0 is not
            // written here.
            CColorActionInterface_CColorActionInterface(
                (CColorActionInterface*)((byte*)target + 28), (CColorActionInterface*)((byte*)source + 28));
            *(uint*)((byte*)target + 36) = *(uint*)((byte*)source + 36);
            return target;
        }

        /// <summary>
        /// Has the same body as the constructor below: word 0 is copied bitwise, and the
        /// CColorAction at offset 4 is built in target by CColorAction_CColorAction rather than by
        /// a separate assignment routine.
        /// </summary>
        internal static SmartOpenColorList* SmartOpenColorList_Assign(SmartOpenColorList* target,
            SmartOpenColorList* source)
        {
            *(uint*)target = *(uint*)source;
            CColorAction_CColorAction((CColorAction*)((byte*)target + 4), (CColorAction*)((byte*)source + 4));
            return target;
        }

        /// <summary>
        /// Construction: the leading word is copied as is, and the CColorAction at offset 4 is
        /// copy-constructed from its counterpart in source, as in the assignment above.
        /// </summary>
        internal static SmartOpenColorList* SmartOpenColorList_SmartOpenColorList(SmartOpenColorList* target, SmartOpenColorList* source)
        {
            *(uint*)target = *(uint*)source;
            CColorAction_CColorAction((CColorAction*)((byte*)target + 4), (CColorAction*)((byte*)source + 4));
            return target;
        }

        /// <summary>
        /// Uses ==, which Registration's type overloads to compare values, so two cutters with equal
        /// but separate settings compare the same. The same holds for the Resolution and WeedBorders
        /// comparisons below.
        /// </summary>
        internal static bool CCutterBase_IsSameRegistration(CCutterBase* cutter, CCutterBase* data)
        {
            // Both handles are resolved before the comparison. If either handle value is zero,
            // GCHandle.FromIntPtr throws InvalidOperationException rather than the method
            // returning false.
            var ptr = *(int*)((byte*)data + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var check = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration == check.Registration;
        }

        /// <summary>
        /// IsSameRegistration, IsSameResolution and IsSameWeedBorders each compare one settings
        /// group only, so a caller that needs to compare whole cutters has to combine all three.
        /// </summary>
        internal static bool CCutterBase_IsSameResolution(CCutterBase* cutter, CCutterBase* cmp)
        {
            var ptr = *(int*)((byte*)cmp + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var check = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution == check.Resolution;
        }

        internal static bool CCutterBase_IsSameWeedBorders(CCutterBase* cutter, CCutterBase* cmp)
        {
            var ptr = *(int*)((byte*)cmp + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var check = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders == check.WeedBorders;
        }

        /// <summary>
        /// Copies in place: the cutter keeps its own WeedBorders object and calls Copy on it with
        /// from's. CCutterBase_CopyResolution works differently and replaces Resolution with a new
        /// ResolutionBase.
        /// </summary>
        internal static void CCutterBase_CopyWeedBorders(CCutterBase* cutter, CCutterBase* from)
        {
            var ptr = *(int*)((byte*)from + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var fromObj = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            // The cutter's handle is resolved after from's, and WeedBorders must be non-null on
            // both objects or the Copy call throws NullReferenceException.
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.Copy(fromObj.WeedBorders);
        }

        /// <summary>
        /// This value can only be read through these methods. It comes straight from IsAxisSwapped
        /// on the managed cutter.
        /// </summary>
        internal static bool CCutterBase_IsAxisSwapped(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            return obj.IsAxisSwapped;
        }

        /// <summary>
        /// The cutter receives a new ResolutionBase constructed from from's Resolution, not a
        /// reference to from's own Resolution object.
        /// </summary>
        internal static void CCutterBase_CopyResolution(CCutterBase* cutter, CCutterBase* from)
        {
            var ptr = *(int*)((byte*)from + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var fromObj = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution = new PSQueueNet.Cutting.ResolutionBase(fromObj.Resolution);
        }

        /// <summary>
        /// Each of the three writes resolves the handle and reads Resolution again. For example,
        /// nCommonRes 300 sets XResolution, YResolution and ZResolution to 300 and leaves
        /// ResolutionMode as it was.
        /// </summary>
        internal static void CCutterBase_SetCommonResolution(CCutterBase* cutter, int nCommonRes)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var res = ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution;
            res.XResolution = nCommonRes;
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            res = ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution;
            res.YResolution = nCommonRes;
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            res = ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution;
            res.ZResolution = nCommonRes;
        }

        /// <summary>
        /// Each axis getter and setter below reaches one ResolutionBase member and passes the int
        /// through unchanged. No range check is made, so values such as 0 or negatives are passed
        /// on as given.
        /// </summary>
        internal static int CCutterBase_GetXResolution(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.XResolution;
        }

        internal static int CCutterBase_GetYResolution(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.YResolution;
        }

        internal static int CCutterBase_GetZResolution(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.ZResolution;
        }

        /// <summary>
        /// ResolutionMode is a ResolutionBase.ResMode enum. The getter returns its underlying int,
        /// and the setter casts any int back, which C# allows even when the int matches no named
        /// member.
        /// </summary>
        internal static int CCutterBase_GetResolutionMode(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return (int)((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.ResolutionMode;
        }

        internal static void CCutterBase_SetXResolution(CCutterBase* cutter, int value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.XResolution = value;
        }

        internal static void CCutterBase_SetYResolution(CCutterBase* cutter, int value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.YResolution = value;
        }

        internal static void CCutterBase_SetZResolution(CCutterBase* cutter, int value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.ZResolution = value;
        }

        internal static void CCutterBase_SetResolutionMode(CCutterBase* cutter, int value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Resolution.ResolutionMode =
                (PSQueueNet.Cutting.ResolutionBase.ResMode)value;
        }

        /// <summary>
        /// ColorSort, SortType and NestingSort are held on the cutter's Sorting object. The getters
        /// and setters below pass bool and uint values through unchanged.
        /// </summary>
        internal static bool CCutterBase_GetColorSort(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.ColorSort;
        }

        internal static void CCutterBase_SetColorSort(CCutterBase* cutter, bool value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.ColorSort = value;
        }

        internal static uint CCutterBase_GetSortType(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.SortType;
        }

        internal static bool CCutterBase_GetNestingSort(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.NestingSort;
        }

        internal static void CCutterBase_SetSortType(CCutterBase* cutter, uint value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.SortType = value;
        }

        internal static void CCutterBase_SetNestingSort(CCutterBase* cutter, bool value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Sorting.NestingSort = value;
        }

        /// <summary>
        /// The list comes from the GCHandle at offset 4 of colors and must be a ColorActionList.
        /// The cutter then gets a new ColorActionList constructed from it, not the instance that
        /// colors holds, and its previous ColorActions object is replaced.
        /// </summary>
        internal static void CCutterBase_SetColorActions(CCutterBase* cutter, CColorActionInterface* colors)
        {
            var ptr = *(int*)((byte*)colors + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var list = ((PSQueueNet.Cutting.ColorActionList)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions = new PSQueueNet.Cutting.ColorActionList(list);
        }

        /// <summary>
        /// True when Count is at least one. CCutterBase_HasCutPaths tests the separate property
        /// CutPathCount, so one check can be true while the other is false.
        /// </summary>
        internal static bool CCutterBase_HasColorActions(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Count > 0;
        }

        internal static bool CCutterBase_HasCutPaths(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            return obj.ColorActions.CutPathCount > 0;
        }

        /// <summary>
        /// Returns Count of ColorActions cast to uint. Indexing through
        /// CCutterBase_GetColorActionAt is bounded separately, by SortedView.Count.
        /// </summary>
        internal static uint CCutterBase_GetColorActionCount(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return (uint)((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Count;
        }

        /// <summary>
        /// Indexes the sorted view, not list order: nIndex is checked against SortedView.Count, and
        /// the item is fetched with GetItemAt. With three actions in the view, nIndex 0 to 2 fill
        /// color and return true, while nIndex 3 returns false and leaves color untouched.
        /// </summary>
        internal static bool CCutterBase_GetColorActionAt(CCutterBase* cutter, uint nIndex, CColorAction* color)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.CutterBase)handle.Target);
            // nIndex is unsigned, so only the upper bound needs checking.
            if (nIndex >= obj.ColorActions.SortedView.Count)
                return false;

            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var count = ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.SortedView.Count;
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // The item is cast to ColorAction, and that cast throws if the view holds some other
            // type.
            var ret = (PSQueueNet.Cutting.ColorAction)(
                ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.SortedView.GetItemAt((int)nIndex));

            // The root at offset 4 of color is reassigned to the managed action. Color then refers
            // to the ColorAction held in the cutter's list, so changes made through color act on
            // that entry.
            ColorActionRoot_Assign((msclr.AutoRootColorAction*)((byte*)color + 4), ret);
            return true;
        }

        internal static void CCutterBase_FirstColorAction(CCutterBase* cutter, CColorAction* color)
        {
            // The bool from CCutterBase_GetColorActionAt is not passed on. When the view is empty,
            // color keeps whatever it held before the call.
            CCutterBase_GetColorActionAt(cutter, 0, color);
        }

        /// <summary>
        /// The managed action behind color's handle is handed to the list's Update method.
        /// ColorActionList decides what Update matches on.
        /// </summary>
        internal static void CCutterBase_UpdateColorAction(CCutterBase* cutter, CColorAction* color)
        {
            var ptr = *(int*)((byte*)color + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.ColorAction)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Update(obj);
        }

        /// <summary>
        /// Remove receives the managed object behind color. That can be the same instance obtained
        /// earlier through CCutterBase_GetColorActionAt.
        /// </summary>
        internal static void CCutterBase_RemoveColorAction(CCutterBase* cutter, CColorAction* color)
        {
            var ptr = *(int*)((byte*)color + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.ColorAction)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Remove(obj);
        }

        internal static bool CCutterBase_AddColorAction(CCutterBase* cutter, CColorAction* color)
        {
            var ptr = *(int*)((byte*)color + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.ColorAction)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // The list's own Add result is returned unchanged.
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Add(obj);
        }

        internal static bool CCutterBase_GetRegistrationEnabled(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.Enabled;
        }

        internal static void CCutterBase_SetRegistrationEnabled(CCutterBase* cutter, bool value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.Enabled = value;
        }

        /// <summary>
        /// Returns true only when both CutFromEndofRoll and Registration.Enabled are set. If the
        /// flag is true but registration is off, the result is false, so
        /// CCutterBase_SetCutFromEndOfRoll(cutter, true) alone does not make this return true.
        /// </summary>
        internal static bool CCutterBase_IsCutFromEndOfRoll(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            if (!((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.CutFromEndofRoll)
                return false;

            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.Enabled;
        }

        /// <summary>
        /// Stores only the flag and leaves Enabled as it was.
        /// </summary>
        internal static void CCutterBase_SetCutFromEndOfRoll(CCutterBase* cutter, bool value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.CutFromEndofRoll = value;
        }

        /// <summary>
        /// The four reserve spaces are doubles on Registration. They pass through in both
        /// directions with no range check or unit conversion.
        /// </summary>
        internal static double CCutterBase_GetReserveLeftSpace(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveLeftSpace;
        }

        internal static double CCutterBase_GetReserveRightSpace(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveRightSpace;
        }

        internal static void CCutterBase_SetReserveLeftSpace(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveLeftSpace = value;
        }

        internal static void CCutterBase_SetReserveRightSpace(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveRightSpace = value;
        }

        internal static double CCutterBase_GetReserveTopSpace(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveTopSpace;
        }

        internal static double CCutterBase_GetReserveBottomSpace(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveBottomSpace;
        }

        internal static void CCutterBase_SetReserveTopSpace(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveTopSpace = value;
        }

        internal static void CCutterBase_SetReserveBottomSpace(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.ReserveBottomSpace = value;
        }

        /// <summary>
        /// StartLineOffset, EndLineOffset and WhiteBorderWidth use the same pass-through pattern as
        /// the reserve spaces.
        /// </summary>
        internal static double CCutterBase_GetStartLineOffset(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.StartLineOffset;
        }

        internal static double CCutterBase_GetEndLineOffset(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.EndLineOffset;
        }

        internal static double CCutterBase_GetWhiteBorderWidth(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.WhiteBorderWidth;
        }

        internal static void CCutterBase_SetStartLineOffset(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.StartLineOffset = value;
        }

        internal static void CCutterBase_SetEndLineOffset(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.EndLineOffset = value;
        }

        internal static void CCutterBase_SetWhiteBorderWidth(CCutterBase* cutter, double value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.WhiteBorderWidth = value;
        }

        /// <summary>
        /// Mode is handled as a plain int on Registration, with no enum cast, unlike
        /// ResolutionMode.
        /// </summary>
        internal static int CCutterBase_GetRegistrationMode(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.Mode;
        }

        internal static void CCutterBase_SetRegistrationMode(CCutterBase* cutter, int value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).Registration.Mode = value;
        }

        /// <summary>
        /// Like CCutterBase_UpdateColorAction, this passes color's managed action to the list, but
        /// it calls UpdateColorList instead of Update.
        /// </summary>
        internal static void CCutterBase_UpdateColorList(CCutterBase* cutter, CColorAction* color)
        {
            var ptr = *(int*)((byte*)color + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.ColorAction)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.UpdateColorList(obj);
        }

        /// <summary>
        /// Clears the cutter's list in place. A list given earlier to CCutterBase_SetColorActions
        /// is not affected, because the cutter holds a separate object built from it.
        /// </summary>
        internal static void CCutterBase_ClearColorActions(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.Clear();
        }

        /// <summary>
        /// Succeeds only when color holds an enabled ColorAction and FindColor finds a matching
        /// entry in the cutter's list. If color carries a non-null Action, the found entry creates
        /// its action from it. If Action is null, the method still returns true and leaves the
        /// entry unchanged.
        /// </summary>
        internal static bool CCutterBase_ApplyColorAction(CCutterBase* cutter, CColorAction* color)
        {
            int ptr;
            ptr = *(int*)((byte*)color + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // A null target or a disabled action returns false before the cutter's list is
            // consulted.
            if (handle.Target == null || !((PSQueueNet.Cutting.ColorAction)handle.Target).Enabled)
                return false;

            ptr = *(int*)((byte*)color + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var obj = ((PSQueueNet.Cutting.ColorAction)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // FindColor returns the list's own entry for this color. The change below goes to that
            // entry, not to color's object, unless the two are the same instance.
            var found = ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.FindColor(obj);
            if (found == null)
                return false;

            ptr = *(int*)((byte*)color + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            if (((PSQueueNet.Cutting.ColorAction)handle.Target).Action != null)
            {
                ptr = *(int*)((byte*)color + 4);
                handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
                var newColor = ((PSQueueNet.Cutting.ColorAction)handle.Target);
                found.CreateAction(newColor.Action);
            }

            return true;
        }

        /// <summary>
        /// The list comes from the handle at offset 4 of the pointer GetColorActionInterface returns
        /// for cutterBase, and it must be a ColorActionList or the cast throws. The result is whatever this
        /// cutter's AddMissingColors reports.
        /// </summary>
        internal static bool CCutterBase_AddMissingColors(CCutterBase* cutter, CCutterBase* cutterBase)
        {
            var ptr = *(int*)((byte*)GetColorActionInterface(cutterBase) + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            var list = ((PSQueueNet.Cutting.ColorActionList)handle.Target);
            ptr = *(int*)((byte*)cutter + 4);
            handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // Only the cutter's list is changed. The list taken from cutterBase is passed to
            // AddMissingColors as an argument.
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).ColorActions.AddMissingColors(list);
        }

        internal static bool CCutterBase_GetWeedBordersEnabled(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.Enabled;
        }

        internal static uint CCutterBase_GetWeedBordersColor(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            // The getter reads Color.Color.DisplayColor, but CCutterBase_SetWeedBordersColor hands
            // its value to SetColor, so whether a stored value reads back the same depends on
            // SetColor.
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.Color.Color.DisplayColor;
        }

        /// <summary>
        /// Offset is a double passed through unchanged.
        /// </summary>
        internal static double CCutterBase_GetWeedBordersOffset(CCutterBase* cutter)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            return ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.Offset;
        }

        internal static void CCutterBase_SetWeedBordersEnabled(CCutterBase* cutter, bool value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.Enabled = value;
        }

        /// <summary>
        /// SetColor receives the uint as given, and any conversion into the WeedBorders color
        /// happens inside SetColor.
        /// </summary>
        internal static void CCutterBase_SetWeedBordersColor(CCutterBase* cutter, uint value)
        {
            var ptr = *(int*)((byte*)cutter + 4);
            var handle = System.Runtime.InteropServices.GCHandle.FromIntPtr((IntPtr)ptr);
            ((PSQueueNet.Cutting.CutterBase)handle.Target).WeedBorders.SetColor(value);
        }
    }
}

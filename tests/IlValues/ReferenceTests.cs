// References that write through (array slot, field, struct in a slot, another value), a
// type-only reference, pointer and native-int values, and a method's entry address.
using System;
using System.Reflection;
using Elf.Loader;
using Xunit;
using A = App.Values;
using Il = IlRewriting;

namespace Tests.IlValues
{
    public class ReferenceTests
    {
        public struct Cell { public int X; }

        public class Box { public int X; }

        [Fact] // an array slot converts to the element type before storing; a slot reached through the value holding the array writes that array
        public void ArraySlotReferenceStoresIntoTheArray()
        {
            var chars = new char[2];
            new Il.ArrayElementValue(chars, 1).SetValue(65);
            Assert.Equal('A', chars[1]);
            var ints = new int[2];
            new A.ArrayElementValue(new A.ArrayValue(ints), 1).SetValue(5);
            Assert.Equal(new[] { 0, 5 }, ints);
        }

        [Fact] // a field reference writes the field of the held object and reads it back
        public void FieldReferenceWritesTheHeldObject()
        {
            var box = new Box();
            var holder = new Il.ObjectValue();
            holder.SetValue(box);
            var field = new Il.FieldAccessValue(typeof(Box).GetField("X"), holder);
            field.SetValue(7);
            Assert.Equal(7, box.X);
            Assert.Equal(7, field.Value());
        }

        [Fact] // a field of a struct in an array slot is written back into the array
        public void StructFieldInAnArraySlotIsWrittenBack()
        {
            var cells = new Cell[2];
            new Il.FieldAccessValue(typeof(Cell).GetField("X"), new Il.ArrayElementValue(cells, 1)).SetValue(7);
            Assert.Equal(7, cells[1].X);
        }

        [Fact] // a reference to another value writes through to it
        public void ReferenceToAValueWritesThrough()
        {
            var target = new Il.UInt32Value(0);
            new Il.ChildValue(target, 0).SetValue((short)-1);
            Assert.Equal(uint.MaxValue, target.ToUInt32());
        }

        [Fact] // a type-only reference reports its type and refuses every access
        public void TypeOnlyReferenceRefusesAccess()
        {
            var r = new Il.TypeOnlyValue(typeof(int));
            Assert.Equal(typeof(int), r.Type());
            Assert.Throws<InvalidOperationException>(() => r.Value());
            Assert.Throws<InvalidOperationException>(() => r.SetValue(1));
        }

        [Fact] // a reference to a number and the type-only references of App and Elf report a type
        public void ReferencesReportTheirType()
        {
            Assert.Equal(typeof(uint), new Il.ChildValue(new Il.UInt32Value(1), 0).Type());
            Assert.Equal(typeof(int), new A.ReadOnlyTypeValue(typeof(int)).Type());
            Assert.Equal(typeof(string), new TypeReference(typeof(string)).Type());
        }

        [Fact] // a boxed unmanaged pointer reads as its address, numerically and as void*; a typed pointer reads its target
        public unsafe void PointerValuesReadTheAddress()
        {
            var boxed = Pointer.Box((void*)0x1234, typeof(byte*));
            Assert.Equal(0x1234UL, new Il.ConvertedValue(boxed, typeof(byte*)).ToUInt64());
            var held = new BoxedValue(boxed, typeof(byte*));
            Assert.True(held.ToPointer() == (void*)0x1234);
            Assert.Equal(0x1234L, held.ToInt64());
            char c = '\u4E2D';
            Assert.Equal((object)c, new ValueModel.PointerValue((IntPtr)(&c), typeof(char)).Value());
        }

        [Fact] // an IntPtr is a signed native int; its truth is non-zero
        public void IntPtrValueIsASignedNativeInt()
        {
            var minusOne = new PointerValue(new IntPtr(-1));
            Assert.True(minusOne.ToBoolean());
            Assert.False(new PointerValue(IntPtr.Zero).ToBoolean());
            Assert.Equal(-1, minusOne.ToInt32());
            Assert.Equal((object)-1, minusOne.Conv_ovf(typeof(int), false));
        }

        [Fact] // a method value gives the method's native entry address
        public void MethodValueGivesTheEntryAddress()
        {
            var method = typeof(ReferenceTests).GetMethod(nameof(MethodValueGivesTheEntryAddress));
            var value = new Il.MethodValue();
            value.SetValue(method);
            Assert.NotEqual<IntPtr>(IntPtr.Zero, value.ToIntPtr());
            Assert.Equal<IntPtr>(method.MethodHandle.GetFunctionPointer(), value.ToIntPtr());
        }
    }
}

// Interpreter values hold a number and convert it, unchecked (To*) and checked (Conv_ovf),
// report their type code and take their evaluation-stack form.
using System;
using Xunit;
using A = App.Values;
using Il = IlRewriting;

namespace Tests.IlValues
{
    public class ConversionTests
    {
        [Fact] // To* and SetValue are unchecked casts: sign extension, low bits kept, fraction dropped
        public void ToConversionsWrapInsteadOfThrowing()
        {
            Assert.Equal(4294967295u, new A.SByteValue(-1).ToUInt32());
            Assert.Equal((sbyte)44, new A.UInt16Value(300).ToSByte());
            Assert.Equal((short)4464, new Il.UInt64Value(70000).ToInt16());
            Assert.Equal(-2L, new A.DoubleHolder(-2.7).ToInt64());
            Assert.Equal('A', new A.Int64Holder(0x10041).ToChar());
            var u = new Il.UInt32Value(0);
            u.SetValue((short)-1);
            Assert.Equal(uint.MaxValue, u.ToUInt32());
            u.SetValue((sbyte)-2);
            Assert.Equal(uint.MaxValue - 1, u.ToUInt32());
        }

        [Fact] // Conv_ovf in range returns a value of the requested type
        public void ConvOvfReturnsTheRequestedType()
        {
            Assert.Equal((object)5L, new Il.UInt64Value(5).Conv_ovf(typeof(long), true));
            Assert.Equal((object)5UL, new A.UInt32Value(5).Conv_ovf(typeof(ulong), false));
            Assert.Equal((object)(byte)200, new A.SingleValue(200f).Conv_ovf(typeof(byte), false));
            Assert.Equal((object)-3L, new A.SingleValue(-3.5f).Conv_ovf(typeof(long), false));
        }

        [Fact] // Conv_ovf throws OverflowException when the value does not fit
        public void ConvOvfThrowsWhenTheValueDoesNotFit()
        {
            Assert.Throws<OverflowException>(() => new Il.UInt64Value(ulong.MaxValue).Conv_ovf(typeof(long), true));
            Assert.Throws<OverflowException>(() => new A.UInt32Value(300).Conv_ovf(typeof(byte), false));
            Assert.Throws<OverflowException>(() => new A.Int64Holder(-1).Conv_ovf(typeof(uint), true));
        }

        [Fact] // Conv_ovf to a native int gives an IntPtr
        public void ConvOvfToANativeIntGivesAnIntPtr()
        {
            Assert.Equal((object)new IntPtr(5), new A.UInt32Value(5).Conv_ovf(typeof(IntPtr), true));
        }

        [Fact] // Conv_ovf to a target it has no arm for throws ArgumentException
        public void ConvOvfRejectsAnUnsupportedTarget()
        {
            Assert.Throws<ArgumentException>(() => new A.UInt32Value(1).Conv_ovf(typeof(float), false));
        }

        [Fact] // narrow values report their own type code and widen to int32 on the stack
        public void NarrowValuesWidenToInt32OnTheStack()
        {
            var b = new A.ByteValue(200);
            Assert.Equal(TypeCode.Byte, b.CalcTypeCode());
            var stacked = b.ToStack();
            Assert.Equal(TypeCode.Int32, stacked.CalcTypeCode());
            Assert.Equal(200, stacked.ToInt32());
            Assert.Equal(-1, new Il.UInt32Value(uint.MaxValue).ToStack().ToInt32());
        }

        public class Box { public int X; }

        public class Kept { private int y; public Kept() { } public Kept(int y) { this.y = y; } public int Y => y; }

        public class KeptBox : Kept { public KeptBox() { } public KeptBox(int y) : base(y) { } }

        [Fact] // FieldCopyValue.Clone copies the held object, base class fields too; ObjectValue.Clone shares it
        public void CloneCopiesOrShares()
        {
            var box = new Box { X = 1 };
            var copy = (Box)new A.FieldCopyValue(box).Clone().Value();
            Assert.NotSame(box, copy);
            Assert.Equal(1, copy.X);
            Assert.Equal(4, ((KeptBox)new A.FieldCopyValue(new KeptBox(4)).Clone().Value()).Y);
            Assert.Same(box, new A.ObjectValue(box).Clone().Value());
        }
    }
}

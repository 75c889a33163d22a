/*
 * Wraps enum values and raw memory addresses so callers can read both through one set of numeric
 * conversion methods. EnumValue keeps the live enum together with a companion built from it by
 * ToIntegerValue, and its conversions pass through to that companion. PointerValue stores only an
 * address and a type, so every conversion reads native memory again when it is called. The
 * remaining types are fixed-layout structs, flag and code enums, and StdCall delegates that give
 * managed code a shape matching native memory and native calls.
 */
using e;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Runtime.InteropServices;

namespace ValueModel
{
	public sealed class EnumValue : EnumValueBase
	{
		/// <summary>
		/// SetValue takes its target type from current.GetType(), so current must already hold an
		/// enum of the wanted type before the first SetValue call.
		/// </summary>
		private Enum current;

		/// <summary>
		/// Rebuilt from current at the end of every SetValue, and every numeric conversion reads it
		/// rather than current.
		/// </summary>
		private StackValue converted;

		public EnumValue(Enum value)
		{
			current = value;
			converted = ToIntegerValue(value);
		}

		public override StackValue ToUnsigned()
		{
			return converted.ToUnsigned();
		}

		public override TypeCode CalcTypeCode()
		{
			return converted.CalcTypeCode();
		}

		public override object Value()
		{
			return current;
		}

		/// <summary>
		/// An enum argument is retyped by Enum.ToObject, so a value of 3 from another enum becomes
		/// this type's value 3. Anything else is parsed from its text, by name or number. A failed
		/// parse is swallowed and current stays as it was, but converted is still rebuilt.
		/// </summary>
		public override void SetValue(object value)
		{
			if (value == null)
			{
				throw new ArgumentException();
			}
			if (value is Enum)
			{
				current = (Enum)Enum.ToObject(current.GetType(), value);
			}
			else
			{
				try
				{
					current = (Enum)Enum.Parse(current.GetType(), value.ToString());
				}
				catch (Exception)
				{
				}
			}
			converted = ToIntegerValue(current);
		}

		public override short ToInt16()
		{
			return converted.ToInt16();
		}

		public override int ToInt32()
		{
			return converted.ToInt32();
		}

		public override ulong ToUInt64()
		{
			return converted.ToUInt64();
		}

		public override double ToDouble()
		{
			return converted.ToDouble();
		}

		public override IntPtr ToIntPtr()
		{
			// IntPtr.Size is 4 in a 32-bit process, where the value comes from ToInt32. Otherwise
			// it comes from ToInt64.
			if (IntPtr.Size != 4)
			{
				return new IntPtr(ToInt64());
			}
			return new IntPtr(ToInt32());
		}
	}
	public sealed class PointerValue : PointerValueBase
	{
		/// <summary>
		/// Every read dereferences this address afresh, so it must point to memory that stays
		/// readable for the whole width of each read.
		/// </summary>
		private IntPtr address;

		private Type valueType;

		public PointerValue(IntPtr value, Type type)
		{
			address = value;
			valueType = type;
		}

		public override StackValue Clone()
		{
			return new PointerValue(address, valueType);
		}

		public override object Value()
		{
			// IsValueType is true for structs and primitives alike, so primitives and enums are
			// excluded here and only structs are marshalled as a structure of valueType.
			if (valueType.IsValueType && !valueType.IsPrimitive && !valueType.IsEnum)
			{
				return Marshal.PtrToStructure(address, valueType);
			}
			switch (Type.GetTypeCode(valueType))
			{
			case TypeCode.Boolean:
				return Marshal.ReadByte(address) != 0;
			case TypeCode.Char:
				return (char)Marshal.ReadInt16(address);
			case TypeCode.SByte:
				return (sbyte)Marshal.ReadByte(address);
			case TypeCode.Byte:
				return Marshal.ReadByte(address);
			case TypeCode.Int16:
				return Marshal.ReadInt16(address);
			case TypeCode.UInt16:
				return (ushort)Marshal.ReadInt16(address);
			case TypeCode.Int32:
				return Marshal.ReadInt32(address);
			case TypeCode.UInt32:
				return (uint)Marshal.ReadInt32(address);
			case TypeCode.Int64:
				return Marshal.ReadInt64(address);
			case TypeCode.UInt64:
				return (ulong)Marshal.ReadInt64(address);
			case TypeCode.Single:
			{
				// The four raw bytes are reinterpreted as float bits without any numeric
				// conversion, so the bits 0x3F800000 give 1.0f.
				byte[] bytes = BitConverter.GetBytes(Marshal.ReadInt32(address));
				return BitConverter.ToSingle(bytes, 0);
			}
			case TypeCode.Double:
				return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
			default:
				throw new ArgumentException();
			}
		}

		public override short ToInt16()
		{
			return Marshal.ReadInt16(address);
		}

		public override int ToInt32()
		{
			return Marshal.ReadInt32(address);
		}

		public override byte ToByte()
		{
			return Marshal.ReadByte(address);
		}

		public override ushort ToUInt16()
		{
			// The signed 16-bit read is reinterpreted bit for bit. Stored bytes FF FF give -1 from
			// ToInt16 and 65535 here.
			return (ushort)Marshal.ReadInt16(address);
		}

		public override uint ToUInt32()
		{
			return (uint)Marshal.ReadInt32(address);
		}

		public override double ToDouble()
		{
			return BitConverter.ToDouble(BitConverter.GetBytes(Marshal.ReadInt64(address)), 0);
		}

		public override IntPtr ToIntPtr()
		{
			// Reads a pointer-sized slot, 4 bytes in a 32-bit process and 8 in a 64-bit one, so
			// the memory at address holds an address itself.
			long value = ((4 == IntPtr.Size) ? ((long)Marshal.ReadInt32(address)) : Marshal.ReadInt64(address));
			return new IntPtr(value);
		}
	}
	public class StreamBuffers
	{
		private static byte[] buffer;

		public class CallRecord
		{
			private uint token;

			private int offset;

			private uint flags;

			private byte[] data;

			private object target;

			private System.Reflection.MethodBase method;
		}
	}
	public class MethodBinding : ka
	{
		private na owner;

		private int index;

		private System.Reflection.MethodBase method;
	}
	internal struct ValueSlot
	{
		public lj slotValue;

		public int slotCount;
	}
	/// <summary>
	/// Bit 0x8 is skipped by the single-bit flags. PayloadMask covers bits 20 to 27 and TagMask
	/// covers bits 28 to 31.
	/// </summary>
	[Flags]
	public enum ValueFlags : ulong
	{
		Flag1 = 1uL,
		Flag2 = 2uL,
		Flag3 = 4uL,
		Flag4 = 0x10uL,
		Flag5 = 0x20uL,
		Flag6 = 0x40uL,
		Flag7 = 0x80uL,
		Flag8 = 0x100uL,
		Flag9 = 0x200uL,
		Flag10 = 0x400uL,
		PayloadMask = 0xFF00000uL,
		TagMask = 0xF0000000uL
	}
	public static class EnumDefinitions
	{
		public enum Stage
		{
			Stage0 = 0,
			Stage1 = 1,
			Stage2 = 2,
			Stage3 = 3,
			Stage4 = 4,
			Stage5 = 5
		}
	}
	public class ByteBackedValue : ka
	{
		private na owner;

		private int offset;

		private byte[] bytes;
	}
	internal class PendingList
	{
		private static List<lw> pending;
	}
	/// <summary>
	/// Pack = 1 removes all padding, so the fields sit back to back in the order declared.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	internal struct PackedHeader
	{
		public int major;

		public int minor;

		public lm info;
	}
	internal interface IIndexedSequence<T> : IEnumerable<T>, IEnumerable, ii<T>
	{
		T this[int index] { get; }
	}
	public class PointerPair
	{
		private unsafe byte* first;

		private unsafe byte* second;
	}
	public enum Mode : byte
	{
		Disabled = 0,
		Enabled = 3
	}
	/// <summary>
	/// Both views start at offset 0 and share their first four bytes, the ErrorCode kind, so that
	/// field reads the same through either view.
	/// </summary>
	[StructLayout(LayoutKind.Explicit)]
	public struct RegisterUnion
	{
		[StructLayout(LayoutKind.Sequential, Pack = 4)]
		public struct ProcessHeader
		{
			public ErrorCode kind;

			public uint reserved0;

			public uint reserved1;

			public uint reserved2;

			public uint reserved3;

			public uint reserved4;

			public uint reserved5;

			public uint reserved6;
		}

		/// <summary>
		/// UIntPtr fields are 4 bytes in a 32-bit process and 8 in a 64-bit one, so this view's
		/// size depends on the process.
		/// </summary>
		public struct ThreadHeader
		{
			public ErrorCode kind;

			public uint flags;

			public UIntPtr baseAddress;

			public UIntPtr limit;

			public UIntPtr mark;

			public UIntPtr extra;

			public UIntPtr capacity;

			public UIntPtr stride;
		}

		[FieldOffset(0)]
		public ProcessHeader asProcess;

		[FieldOffset(0)]
		public ThreadHeader asThread;
	}
	[Flags]
	public enum Options
	{
		Option1 = 1,
		Option2 = 2,
		Option3 = 4
	}
	public enum ErrorCode : uint
	{
		Code0 = 0u,
		Code1 = 1u,
		Code2 = 2u,
		Code3 = 3u,
		Code4 = 4u,
		Code5 = 5u,
		Code6 = 6u,
		Code7 = 7u,
		/// <summary>
		/// In hex these are 0x60000000, 0x6FFFFFFF, 0x70000000 and 0x7FFFFFFF, which sit above the
		/// small codes 0 to 7.
		/// </summary>
		ReservedMask = 1610612736u,
		ValueMask = 1879048191u,
		ValueMaskNext = 1879048192u,
		MaxValue = 2147483647u
	}
	public struct Span
	{
		public UIntPtr start;

		public UIntPtr end;

		public unsafe void* delta;
	}
	public struct Pair
	{
		public UIntPtr first;

		public UIntPtr second;
	}
	public enum EntryKind : uint
	{
		Entry0 = 0u,
		Entry1 = 1u,
		Entry2 = 2u,
		Entry3 = 3u,
		Entry4 = 4u,
		Entry5 = 5u,
		Entry6 = 6u,
		Entry7 = 7u,
		Entry8 = 8u,
		Entry9 = 9u,
		Entry10 = 10u,
		Entry11 = 11u,
		Entry14 = 14u,
		Entry15 = 15u,
		Entry16 = 16u,
		Entry17 = 17u,
		Entry18 = 18u,
		Entry19 = 19u,
		EntryMask = 0x60000000u
	}
	public enum Tag : byte
	{
		Tag0 = 0,
		Tag1 = 1,
		Tag2 = 2,
		Tag3 = 3,
		Tag4 = 4,
		Tag5 = 5,
		Tag6 = 6,
		Tag7 = 10,
		Tag8 = 12,
		Tag9 = 13,
		Tag10 = 15
	}
	public interface IByteSource
	{
		byte[] GetByteArray();
	}
	public delegate void VoidHandler();
	/// <summary>
	/// With Pack = 1 the size is 4 + 4 + 16 + 4 × 8 + 4 + 4 + 4 + 4 = 72 bytes, with no padding
	/// anywhere.
	/// </summary>
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	internal struct NativeHeader
	{
		[StructLayout(LayoutKind.Sequential, Size = 16)]
		public struct HeaderPadding
		{
			public unsafe fixed byte data[16];
		}

		public int version;

		public int headerFlags;

		public HeaderPadding header;

		public ulong first;

		public ulong second;

		public ulong third;

		public ulong fourth;

		public HeaderKind primaryKind;

		public HeaderKind secondaryKind;

		public int sizeA;

		public int sizeB;
	}
	[StructLayout(LayoutKind.Sequential, Pack = 1)]
	public struct NativeInfo
	{
		public int format;

		public uint width;

		public uint height;

		public uint depth;

		public ulong handle;

		public uint rowStride;

		public uint planeStride;

		/// <summary>
		/// Marshalled inline as exactly 16 bytes, which makes the packed struct 48 bytes long.
		/// </summary>
		[MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
		public byte[] bytes;
	}
	internal enum HeaderKind : uint
	{
		Kind0 = 0u,
		Kind1 = 1u,
		Kind2 = 2u,
		Kind4 = 4u
	}
	public class ItemHolder
	{
		public Stack<StackValue> items;
	}
	[StructLayout(LayoutKind.Sequential, CharSet = CharSet.Ansi, Pack = 1)]
	public struct Bounds
	{
		public int left;

		public int top;

		public int right;

		public int bottom;
	}
	public static class CallbackTable
	{
		/// <summary>
		/// Native code calls these with StdCall convention and ANSI strings. The static fields
		/// below keep assigned delegates referenced, so they are not collected while native code
		/// may still call them.
		/// </summary>
		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
		public delegate int SingleArgCallback(IntPtr arg);

		[UnmanagedFunctionPointer(CallingConvention.StdCall, CharSet = CharSet.Ansi, SetLastError = false)]
		public delegate int ContextCallback(IntPtr ctx, IntPtr arg);

		public static ContextCallback primary;

		public static ContextCallback secondary;

		public static ContextCallback fallback;
	}
	public struct NativeSlot
	{
		/// <summary>
		/// Both names cover the same pointer-sized storage, so writing one changes the other.
		/// </summary>
		[StructLayout(LayoutKind.Explicit)]
		public struct SlotUnion
		{
			[FieldOffset(0)]
			public UIntPtr asPointer;

			[FieldOffset(0)]
			public UIntPtr asValue;
		}

		public UIntPtr count;

		public SlotUnion payload;
	}
}

/*
 * Holds a value-type instance or null, and rejects reference types in both the constructor and
 * SetValue with ArgumentException.
 */
using System;
using System.Reflection;

namespace Elf.Loader
{
	public sealed class ValueObject : ValueBase
	{
		private object structValue;

		public ValueObject(object value)
		{
			if (value != null && !(value is ValueType))
			{
				throw new ArgumentException();
			}
			this.structValue = value;
		}

		public override Variable Clone()
		{
			object copy = null;
			if (this.structValue != null)
			{
				Type type = this.structValue.GetType();
				FieldInfo[] fields = type.GetFields(BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance);
				// Copies every public and private instance field one level deep onto a new default
				// instance, so a field holding a reference still points to the same object. A null
				// value clones to a holder of null.
				copy = Activator.CreateInstance(type);
				for (int i = 0; i < fields.Length; i++)
				{
					FieldInfo fieldInfo = fields[i];
					fieldInfo.SetValue(copy, fieldInfo.GetValue(this.structValue));
				}
			}
			return new ValueObject(copy);
		}

		public override void SetValue(object value)
		{
			if (value != null && !(value is ValueType))
			{
				throw new ArgumentException();
			}
			this.structValue = value;
		}
	}
}

/*
 * Clone makes a shallow copy of the held object by reflection, copying each public or non-public
 * instance field into a new instance.
 */
using System;
using System.Reflection;

namespace App.Values;

public sealed partial class FieldCopyValue : PrimitiveValue
{
	private object instance;

	public override RuntimeValue Clone()
	{
		object copy;
		if (instance == null)
		{
			copy = null;
		}
		else
		{
			Type type = instance.GetType();
			FieldInfo[] fields = type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
			// For a reference type this needs a parameterless constructor, or Activator throws.
			copy = Activator.CreateInstance(type);
			foreach (FieldInfo field in fields)
			{
				field.SetValue(copy, field.GetValue(instance));
			}
		}
		return new FieldCopyValue(copy);
	}
}

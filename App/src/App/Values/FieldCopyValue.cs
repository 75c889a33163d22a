/*
 * Clone makes a shallow copy of the held object by reflection, copying each public or non-public
 * instance field, those its base classes declare included, into a new instance.
 */
using System;
using System.Collections.Generic;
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
			// A base class's private fields are seen only from the class that declares them.
			List<FieldInfo> fields = new List<FieldInfo>();
			for (Type t = type; t != null; t = t.BaseType)
				fields.AddRange(t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly));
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

/*
 * Holds a Type; Clone makes a new holder for the same Type object.
 */
using System;

namespace Elf.Loader
{
	public sealed class TypeReference : VariableBase
	{
		private Type referencedType;

		public TypeReference(Type type)
		{
			this.referencedType = type;
		}

		public override Variable Clone()
		{
			return new TypeReference(this.referencedType);
		}
	}
}

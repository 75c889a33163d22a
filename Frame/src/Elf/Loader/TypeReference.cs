/*
 * Holds a Type, which Type reports; Clone makes a new holder for the same Type object.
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

		public override Type Type()
		{
			return this.referencedType;
		}
	}
}

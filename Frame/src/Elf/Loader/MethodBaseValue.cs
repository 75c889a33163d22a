/*
 * Holds a MethodBase; Clone returns a new holder around the same MethodBase instance.
 */
using System.Reflection;

namespace Elf.Loader
{
	public sealed class MethodBaseValue : ValueBase
	{
		private MethodBase method;

		public MethodBaseValue(MethodBase value)
		{
			this.method = value;
		}

		public override Variable Clone()
		{
			return new MethodBaseValue(this.method);
		}
	}
}

/*
 * Compares ParameterType values with == and hashes each one as its integer value; for example, a
 * value of 3 hashes to 3.
 */
using System.Collections.Generic;
using elbeRo.StateMachine.Parameters;

namespace GarneNia.EqualityComparers
{
	public struct ParameterTypeEqualityComparer : IEqualityComparer<ParameterType>
	{
		public bool Equals(ParameterType x, ParameterType y)
		{
			return x == y;
		}

		public int GetHashCode(ParameterType obj)
		{
			return (int)obj;
		}
	}
}

/*
 * Six comparison operators, each tagged with a Description attribute holding its readable label,
 * for example GreaterThanOrEqualTo reads "Greater Than Or Equal To".
 */
using System.ComponentModel;

namespace elbeRo.StateMachine
{
	public enum Comparer
	{
		[Description("Equal To")]
		EqualTo,
		
		[Description("Not Equal To")]
		NotEqualTo,
		
		[Description("Less Than")]
		LessThan,
		
		[Description("Greater Than")]
		GreaterThan,
		
		[Description("Greater Than Or Equal To")]
		GreaterThanOrEqualTo,
		
		[Description("Less Than Or Equal To")]
		LessThanOrEqualTo,
	}
}

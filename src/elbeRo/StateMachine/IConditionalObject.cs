using System;
using elbeRo.Graphs;


namespace elbeRo.StateMachine
{
	/// <summary>
	/// interface describing an object that allows conditions to be deifined in order to allow functionality or not
	/// </summary>
	public interface IConditionalObject : IGraphObject
	{
		/// <summary>
		/// the types of conditions that can be added to this conditional object
		/// </summary>
		Type[] ConditionTypes
		{
			// ConditionTypes limits which kinds of condition can be attached.
			get;
		}

		/// <summary>
		/// returns the number of conditions this conditional has
		/// </summary>
		/// <value>The number conditions.</value>
		int NumConditions
		{
			get;
		}

		/// <summary>
		/// checks if alll conditions are met and return <c>rrue</c>. if one is not met it will return false
		/// </summary>
		bool Validate();
	}
}

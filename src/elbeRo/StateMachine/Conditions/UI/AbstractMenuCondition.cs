/*
 * Base for conditions that refer to one menu through its serialized name.
 */
using UnityEngine;

namespace elbeRo.StateMachine.Conditions.UI
{
	using Attributes;
	using elbeRo.UI.Window;

	/// <summary>
	/// Abstract menu condition.
	/// </summary>
	public abstract class AbstractMenuCondition : AbstractUICondition
	{
		[SerializeField]
		[WindowField(typeof(Menu))]
		protected string menuName;
	}
}

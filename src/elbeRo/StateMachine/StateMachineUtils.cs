using System.Collections.Generic;
using System.Reflection;
using elbeRo.StateMachine.Parameters;
using UnityEngine;

namespace elbeRo.StateMachine
{
	/// <summary>
	/// Comparisons and parameter-field helpers shared by actions, conditions and transitions.
	/// </summary>
	public static class StateMachineUtils
	{
		private const BindingFlags parameterBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

		public static bool CompareFloat(float lhs, float rhs, Comparer comparer)
		{
			switch (comparer)
			{
				case Comparer.EqualTo:
					return Mathf.Approximately(lhs, rhs);
				case Comparer.NotEqualTo:
					return !Mathf.Approximately(lhs, rhs);
				case Comparer.LessThan:
					return lhs < rhs;
				case Comparer.GreaterThan:
					return lhs > rhs;
				case Comparer.GreaterThanOrEqualTo:
					return lhs >= rhs;
				case Comparer.LessThanOrEqualTo:
					return lhs <= rhs;
				default:
					return false;
			}
		}

		/// <summary>
		/// Adds every parameter field (AbstractParameter) of the object to the list.
		/// </summary>
		internal static void CollectParameters(object target, IList<AbstractParameter> list)
		{
			foreach (AbstractParameter parameter in GetParameters(target))
			{
				list.Add(parameter);
			}
		}

		internal static bool IsUsingParameter(object target, string name)
		{
			foreach (AbstractParameter parameter in GetParameters(target))
			{
				if (parameter.Parameter != null && parameter.Parameter.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// Points the object's parameter fields at the controller's parameters of the same name, so a
		/// runtime clone reads and writes the cloned controller's values.
		/// </summary>
		internal static void RebindParameters(object target, IStateMachineController controller)
		{
			if (controller == null)
			{
				return;
			}

			foreach (AbstractParameter parameter in GetParameters(target))
			{
				if (parameter.Parameter != null && parameter.Parameter.Controller != controller)
				{
					int index = controller.FindParameter(parameter.Parameter.Name);
					parameter.Parameter = index >= 0 ? controller.GetSerializedParameter(index) as SerializedParameter : null;
				}
			}
		}

		private static IEnumerable<AbstractParameter> GetParameters(object target)
		{
			for (System.Type type = target.GetType(); type != null && type != typeof(ScriptableObject); type = type.BaseType)
			{
				foreach (FieldInfo field in type.GetFields(parameterBindingFlags | BindingFlags.DeclaredOnly))
				{
					if (typeof(AbstractParameter).IsAssignableFrom(field.FieldType))
					{
						AbstractParameter parameter = field.GetValue(target) as AbstractParameter;
						if (parameter != null)
						{
							yield return parameter;
						}
					}
				}
			}
		}
	}
}

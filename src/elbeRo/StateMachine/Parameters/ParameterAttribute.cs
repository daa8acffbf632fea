/*
 * Field attribute that describes how a parameter field may be set: which sources are allowed,
 * whether it is optional or required, an optional UnityEngine.Object class restriction and help
 * text.
 */
using System;
using UnityEngine;

namespace elbeRo.StateMachine.Parameters
{
	[AttributeUsage(AttributeTargets.Field, Inherited = false, AllowMultiple = false)]
	public class ParameterAttribute : PropertyAttribute
	{
		[Flags]
		public enum Type
		{
			ConstantValue = 1, 
			ParameterReference = 2, 
			/// <summary>
			/// -1 sets every bit, so All covers both sources and any flag added later.
			/// </summary>
			All = -1,
		}

		[Flags]
		public enum OptionalType
		{
			Default = 0, 
			Optional = 1, 
			Required = 2,
		}

		private Type allowedType = Type.All;
		private OptionalType optional = OptionalType.Default;
		/// <summary>
		/// Written as System.Type because the nested enum named Type hides that name inside this
		/// class.
		/// </summary>
		private System.Type classType;
		private string help;

		public Type AllowedType
		{
			get { return allowedType; }
			set { allowedType = value; }
		}

		public string Help
		{
			get { return help; }
			set { help = value; }
		}

		public OptionalType Optional
		{
			get { return optional; }
			set { optional = value; }
		}

		public System.Type ClassType
		{
			get { return classType; }
			set
			{
				// A null assignment is ignored. A type not derived from UnityEngine.Object only
				// logs an error. In both cases the previous class type is kept.
				if (value != null)
				{
					if (typeof(UnityEngine.Object).IsAssignableFrom(value))
					{
						classType = value;
					}
					else
					{
						Debug.LogError("ClassType must derive from UnityEngine.Object");
					}
				}
			}
		}
	}
}

/*
 * A ScriptableObject that maps a placeholder string in localized text to a value. Subclasses
 * supply the typed parameter and its formatting. This base class copies tokens for runtime use and
 * uses reflection over AbstractParameter fields to report which state machine parameters a token
 * references.
 */
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using elbeRo.Localization;
using elbeRo.Pooling;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StoryTime.StoryStateMachine
{
	public abstract class SerializedToken : ScriptableObject
	{
		[SerializeField]
		private string token;

		private const BindingFlags parameterBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		public abstract AbstractParameter Parameter { get; set; }
		public abstract string Value { get; }

		public string Token { get { return token; } set { token = value; } }

		protected virtual void OnEnable()
		{
			// Hides the token in the hierarchy each time it is loaded or created.
			hideFlags = HideFlags.HideInHierarchy;
		}

		public virtual UnityEngine.Object Instantiate(StoryController controller, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			SerializedToken token = Instantiate(this);
			token.hideFlags = hideFlags;

			// The link is rebound by name: the source's linked parameter is looked up in the
			// target controller, and an unlinked source or a name the controller lacks (index
			// below zero) leaves the copy unlinked.
			int serializedParameterIndex = Parameter.Parameter != null ?  controller.FindParameter(Parameter.Parameter.Name) : -1;
			token.Parameter.Parameter = serializedParameterIndex >= 0 ? controller.GetSerializedParameter(serializedParameterIndex) as SerializedParameter : null;
			
			return token;
		}

		/// <summary>
		/// Gathers all non-null <see cref="AbstractParameter"/> fields of this token
		/// into the given list.
		/// This is a convenience method that helps create FSMParameter reference graphs.
		/// </summary>
		/// <param name="list"></param>
		public void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			// Iterate through all fields we'd assume is of AbstractPredicateParameter.
			FieldInfo[] predicateFields = GetType().GetFields<AbstractParameter>(parameterBindingFlags);

			// Reflection scans this instance's AbstractParameter fields, so subclasses report
			// their parameters without overriding this method.
			for (int j = 0, jmax = predicateFields.Length; j < jmax; j++)
			{
				FieldInfo field = predicateFields[j];
				AbstractParameter p = field.GetValue(this) as AbstractParameter;

				if (p != null)
					list.Add(p);
			}
		}

		public bool IsUsingParameter(string name)
		{
			// Iterate through all fields we'd assume is of AbstractPredicateParameter.
			FieldInfo[] predicateFields = GetType().GetFields<AbstractParameter>(parameterBindingFlags);

			for (int j = 0, jmax = predicateFields.Length; j < jmax; j++)
			{
				FieldInfo field = predicateFields[j];
				AbstractParameter p = field.GetValue(this) as AbstractParameter;

				// Unlinked parameters are ignored, and names are compared with exact,
				// case-sensitive equality.
				if (p != null && p.Parameter != null && p.Parameter.Name.Equals(name))
					return true;
			}

			return false;
		}
	}
}

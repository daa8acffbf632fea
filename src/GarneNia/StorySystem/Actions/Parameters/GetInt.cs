/*
 * Reads an integer from this story's record, under the inherited ParameterName, when the state is
 * entered, and writes it into the referenced result parameter. IsModifyingSpecificParameter tells
 * callers whether that result points at a given parameter name.
 */
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Parameters
{
    /// <summary>
    /// Get an integer value from this story's parameters, and store the result in a parameter.
    /// </summary>
    [AddComponentMenu("Raltarix/Story/Parameters/Story Parameters: Get Int")]
    public sealed class GetInt : AbstractParameterAction, IGetParameterAction
    {
        [SerializeField]
        [Parameter(
            AllowedType = ParameterAttribute.Type.ParameterReference,
            Optional = ParameterAttribute.OptionalType.Required
        )]
        private IntParameter result;

        public IntParameter Parameter
        {
            get { return result; }
            set { result = value; }
        }

        public bool IsModifyingAParameter
        {
            get { return result.Parameter != null; }
        }

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            // This runs after the base entry step, so the value copied is whatever the record
            // holds at the moment this state is entered.
            result.Value =Record.GetInt(ParameterName);
        }

        public bool IsModifyingSpecificParameter(string parameterName)
        {
            // Yields false when no parameter is referenced, so the name comparison only runs
            // against a bound target.
            return IsModifyingAParameter ? result.Parameter.Name == parameterName : false;
        }
    }
}

/*
 * Logs the name and value of one inspector-chosen story parameter between banner lines when its
 * state is entered, and logs nothing when no parameter is assigned.
 */
using System.ComponentModel;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Debugging
{
    [AddComponentMenu("Debug/Parameters/Log Single Story Parameter Value")]
    [Description("Will log the value of the chosen parameter from this story.")]
    public class LogSingleStoryParameterValue : AbstractAction
    {
        /// <summary>
        /// Must reference an existing story parameter rather than hold a literal value.
        /// </summary>
        [SerializeField]
        [Parameter(AllowedType = ParameterAttribute.Type.ParameterReference)]
        private AbstractParameter parameter = null;

        public override void OnStateEnter()
        {
            base.OnStateEnter();

            if (parameter != null)
            {
                Debug.Log("-----------------------Log Single Story Parameter Value Start-----------------------");
                // The name comes from the referenced parameter, while the value text comes from
                // the wrapper's own ToString.
                Debug.Log("Parameter '" + parameter.Parameter.Name + "' has value '" + parameter + "'.");
                Debug.Log("-----------------------Log Single Story Parameter Value End-----------------------");
            }
        }
    }
}

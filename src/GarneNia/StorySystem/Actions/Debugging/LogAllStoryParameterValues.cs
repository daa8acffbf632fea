/*
 * Dumps every parameter of the root story's controller to the Unity console when its state is
 * entered, framed by start and end banner lines so the block is easy to find in the log.
 */
using System.ComponentModel;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using StoryStateMachine = StoryTime.StoryStateMachine;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Debugging
{
    [AddComponentMenu("Debug/Parameters/Log All Story Parameter Values")]
    [Description("Will log the values of all parameters in this story.")]
    public class LogAllStoryParameterValues : AbstractAction
    {
        public override void OnStateEnter()
        {
            base.OnStateEnter();

            Debug.Log("-----------------------Log All Story Parameter Values Start-----------------------");

            // RootStory's controller is cast to the StoryTime StoryController type, which exposes
            // the indexed parameter list walked below.
            StoryStateMachine.StoryController controller = RootStory.Controller as StoryStateMachine.StoryController;

            for (int i = 0; i < controller.ParameterCount; i++)
            {
                IStateMachineParameter parameter = controller.GetParameterAt(i);
                // Concatenating the parameter itself calls its ToString, which supplies the value
                // text.
                Debug.Log("Parameter '" + parameter.Name + "' has value '" + parameter + "'.");
            }

            Debug.Log("-----------------------Log All Story Parameter Values End-----------------------");
        }
    }
}

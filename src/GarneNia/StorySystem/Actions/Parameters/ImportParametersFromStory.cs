/*
 * Copies parameter values from another story's saved record into the running story's parameters
 * when the state is entered. The source record is fetched or created through the local player's
 * story records, and its supported entries are indexed by name. Each target parameter whose name
 * and type match then receives the value through a per-type copy delegate held in a shared static
 * table. Only bool, float, int and string entries take part; any other type, or a type mismatch,
 * leaves the target untouched.
 */
using System;
using GarneNia.EqualityComparers;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Pooling;
using elbeRo.StateMachine;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine;
using StoryTime.StoryStateMachine.Actions;
using System.Collections.Generic;
using System.ComponentModel;
using UnityEngine;

namespace GarneNia.StorySystem.Actions.Parameters
{
    /// <summary>
    /// Will automatically import any matching int, string, bool or float parameters' values from the selected 
    /// story into this story at runtime.  Will match parameters using their name and type.
    /// </summary>
    [AddComponentMenu("Raltarix/Story/Parameters/Story Parameters: Import Parameters From Story")]
    [Description("Will automatically import any matching int, string, bool or float parameters' values from the selected " +
                 "story into this story at runtime.  Will match parameters using their name and type.")]
    public class ImportParametersFromStory
        : AbstractAction, IGetParameterAction
    {
        /// <summary>
        /// While this is unset nothing is imported: OnStateEnter returns early and
        /// IsModifyingAParameter reports false.
        /// </summary>
        [SerializeField]
        [VerifyNotNull]
        [Tooltip("The story which we wish to import parameter values from.")]
        public StoryController referenceStory;

        public bool IsModifyingAParameter
        {
            get { return referenceStory != null; }
        }

        /// <summary>
        /// A static table shared by all instances that maps each supported type to a delegate,
        /// which reads the source value in that type and assigns it to the matching typed value of
        /// the target. Its keys also define which types IsSupportedType accepts, and lookups go
        /// through ParameterTypeEqualityComparer.
        /// </summary>
        private static readonly Dictionary<ParameterType, Action<LightweightParameterRecord, IStateMachineParameter>> ImportFuncFactory
            = new Dictionary<ParameterType, Action<LightweightParameterRecord, IStateMachineParameter>>(
                new ParameterTypeEqualityComparer())
                {
                    { ParameterType.Bool, (source, destination) => destination.BoolValue = source.AsBool() },
                    { ParameterType.Float, (source, destination) => destination.FloatValue = source.AsFloat() },
                    { ParameterType.Int, (source, destination) => destination.IntValue = source.AsInt() },
                    { ParameterType.String, (source, destination) => destination.StringValue = source.AsString() },
                };

        public override void OnStateEnter()
        {
            base.OnStateEnter();
            if(referenceStory == null)
            {
                return;
            }
            // The values come from the player's stored record for the reference story, not from
            // the reference controller's live parameters.
            var relativeRecord = GarneNia.Player.LocalPlayer.Instance.Record.Stories.LoadOrCreateRecord(referenceStory) as StoryRecord;
            ImportParametersFromRecord(relativeRecord);
        }

        public bool IsSupportedType(ParameterType type)
        {
            return ImportFuncFactory.ContainsKey(type);
        }

        public bool IsModifyingSpecificParameter(string parameterName)
        {
            // This answers from the parameter definitions of both controllers, not from the saved
            // record, and is true only if both declare the name with the same type.
            if(IsModifyingAParameter)
            {
                var sourceParameter = referenceStory.GetParameter(parameterName);
                var targetParameter = ((StateMachineController)Controller).GetParameter(parameterName);
                if(sourceParameter != null && targetParameter != null)
                {
                    return sourceParameter.Type == targetParameter.Type;
                }
            }
            return false;
        }

        protected void ImportParametersFromRecord(StoryRecord referenceStoryRecord)
        {
            var storyController = Controller as StateMachineController;
            using(var lightweightParameterRecordsByName = CachedDictionary<string, LightweightParameterRecord>.Get())
            {
                for(var i = 0; i < referenceStoryRecord.ParameterCount; i++)
                {
                    var lightweightRecord = referenceStoryRecord.GetParameterAt(i);
                    if(IsSupportedType(lightweightRecord.type))
                    {
                        // Dictionary.Add throws if the record holds two supported entries with the
                        // same name.
                        lightweightParameterRecordsByName.Add(lightweightRecord.name, lightweightRecord);
                    }
                }

                // Walks the target's parameters so each one is looked up once by name. For
                // example, a source int "score" of 5 and a target int "score" sets the target to
                // 5, while a target float "score" is skipped in ImportParameterValue.
                for(var i = 0; i < storyController.ParameterCount; i++)
                {
                    var parameter = storyController.GetParameterAt(i);
                    if(lightweightParameterRecordsByName.ContainsKey(parameter.Name))
                    {
                        ImportParameterValue(lightweightParameterRecordsByName[parameter.Name], parameter);
                    }
                }
            }
        }

        protected void ImportParameterValue(LightweightParameterRecord sourceParameter, IStateMachineParameter targetParameter)
        {
            // The type is checked again here because derived classes can call this protected
            // method directly with unfiltered records; an unsupported type logs a warning and
            // imports nothing.
            if(!ImportFuncFactory.ContainsKey(sourceParameter.type))
            {
                Debug.LogWarning("Parameter type " + sourceParameter.type + " for parameter " + sourceParameter.name +
                    " is not supported.  Value importing will not occur.");
                return;
            }
            // A name match with a different type is skipped silently, without a warning.
            if(sourceParameter.type != targetParameter.Type)
            {
                return;
            }
            ImportFuncFactory[sourceParameter.type](sourceParameter, targetParameter);
        }
    }
}

using UnityEngine;
using elbeRo.Graphs;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.Choices;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using System.Collections.Generic;
using elbeRo.UI.Window;
using elbeRo.StateMachine;
using ITransition = elbeRo.Graphs.ITransition;
using elbeRo.Singleton;
using System.Collections.ObjectModel;
using elbeRo.Pooling;
using System;
using GarneNia.UI.Dialogs.Story;
using GarneNia.UI.Dialogs;
using StoryTime;
using System.Runtime.Serialization;
using GarneNia.Player;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Open world nodes let us diverge from the story in order to allow us to access different branches.
    /// </summary>
    [AddComponentMenu("Create/Open World Node")]
    [Serializable]
    public class OpenWorldNode : StoryNode
    {
        /// <summary>
        /// Name of the slot that Exit follows to leave the hub; location names must not collide
        /// with it, because slots are looked up by name.
        /// </summary>
        public const string ExitSlotName = "Exit";

        [SerializeField, WindowField(typeof(OpenWorldView))]
        private string openWorldViewName = string.Empty;

        [SerializeField]
        private List<OpenWorldLocationConfiguration> locationConfigurationsImpl = new List<OpenWorldLocationConfiguration>();

        /// <summary>
        /// A lazily built read-only wrapper over locationConfigurationsImpl; it is not serialized,
        /// and it reflects later edits to the list.
        /// </summary>
        [IgnoreDataMember]
        private ReadOnlyCollection<OpenWorldLocationConfiguration> locationConfigurations;

        /// <summary>
        /// The name of the open world view type.
        /// </summary>
        public string OpenWorldViewName { get { return openWorldViewName; } }

        /// <summary>
        /// Accesses the collection of open world location configurations.
        /// </summary>
        public ReadOnlyCollection<OpenWorldLocationConfiguration> LocationConfigurations
        {
            // The wrapper is built once around the current list. Instantiate replaces the clone's
            // list before anyone reads this property, so each copy wraps its own list.
            get { if (locationConfigurations == null) { locationConfigurations = new ReadOnlyCollection<OpenWorldLocationConfiguration>(locationConfigurationsImpl); } return locationConfigurations; }
        }

        /// <inheritdoc/>
        public override UnityEngine.Object Instantiate(IGraph parent, HideFlags hideFlags = IObjectExtensions.DefaultHideFlags)
        {
            OpenWorldNode openWorldNode = base.Instantiate(parent, hideFlags) as OpenWorldNode;

            openWorldNode.openWorldViewName = OpenWorldViewName;

            // Each configuration is deep-copied and re-parented to the new node, so clones do not
            // share ScriptableObjects with the source.
            openWorldNode.locationConfigurationsImpl = new List<OpenWorldLocationConfiguration>();

            foreach (var element in locationConfigurationsImpl)
            {
                openWorldNode.locationConfigurationsImpl.Add(element.Instantiate(openWorldNode));
            }

            return openWorldNode;
        }

        /// <inheritdoc/>
        public override void OnEnter()
        {
            base.OnEnter();

            // The view is reused only when an OpenWorldView with the matching name is already
            // open; otherwise any current view is closed first, when a view of that name exists.
            if (Runtime.View == null || !(Runtime.View is OpenWorldView) || !((Runtime.View as OpenWorldView).Name == openWorldViewName))
            {
                // If no dialog with this name exists, the current view is kept, no view is opened,
                // and no open world view is initialized.
                OpenWorldView openWorldView = MenuManager.Instance.GetModalDialog(openWorldViewName) as OpenWorldView;

                if (openWorldView != null)
                {
                    if (Runtime.View != null)
                    {
                        Runtime.CloseView(Runtime.View, null);
                    }

                    Runtime.OpenView(openWorldView, null);
                }
            }

            (Runtime.View as OpenWorldView)?.Initialize();
        }

        /// <summary>
        /// Add a location configuration.
        /// </summary>
        /// <param name="locationName">The name of the location to add a configuration for.</param>
        public void AddLocationConfiguration(string locationName)
        {
            // Configurations are ScriptableObjects, so they are created through CreateInstance and
            // hold a back-reference to this node.
            OpenWorldLocationConfiguration locationConfiguration = ScriptableObject.CreateInstance<OpenWorldLocationConfiguration>();
            locationConfiguration.LocationName = locationName;
            locationConfiguration.OpenWorldNode = this;

            locationConfigurationsImpl.Add(locationConfiguration);
        }

        /// <summary>
        /// Remove a location configuration.
        /// </summary>
        /// <param name="configuration">The configuration to remove.</param>
        public void RemoveLocationConfiguration(OpenWorldLocationConfiguration configuration)
        {
            locationConfigurationsImpl.Remove(configuration);
        }

        /// <summary>
        /// Remove a location configuration.
        /// </summary>
        /// <param name="index">The index of the location to remove.  Invalid indices are ignored.</param>
        public void RemoveLocationConfiguration(uint index)
        {
            // The index is unsigned, so negative values cannot arise; out-of-range indices are
            // ignored.
            if (index < locationConfigurationsImpl.Count)
            {
                RemoveLocationConfiguration(locationConfigurationsImpl[(int)index]);
            }
        }

        /// <summary>
        /// Clear all location configurations.
        /// </summary>
        public void ClearAllLocationConfigurations()
        {
            // Removes from the front until empty. Each removal goes through the object overload,
            // which drops the first equal entry.
            while (locationConfigurationsImpl.Count > 0)
            {
                RemoveLocationConfiguration(0u);
            }
        }

        /// <summary>
        /// Determine whether this open world has a configuration for the input location name.
        /// </summary>
        /// <param name="locationName">The location name to check for.</param>
        /// <returns>True if this configuration has the input location name.</returns>
        public bool HasLocationConfiguration(string locationName)
        {
            // Matching is exact and case-sensitive. An empty list returns false.
            return locationConfigurationsImpl.Exists(x => x.LocationName == locationName);
        }

        /// <summary>
        /// Start the story at the input location means to follow the transition that leads into that location.
        /// </summary>
        /// <remarks>
        /// The transition followed is the one leaving the slot named after the location.
        /// </remarks>
        /// <param name="location">The location to start at, usually retrieved via the open world view.</param>
        public void StartStoryAtLocation(OpenWorldLocation location)
        {
            // The location's name doubles as the slot name, so renaming a location breaks its
            // transition.
            StartStoryWithTransition(location.LocationName);
        }

        private void StartStoryWithTransition(string nodeSlotName)
        {
            using (CachedList<ITransition> transitions = CachedList<ITransition>.Get())
            {
                GetTransitions(transitions, nodeSlotName);

                // With no transition from the slot, nothing happens and the open world stays up.
                // When there are several, only the first is followed.
                if (transitions.Count >= 1)
                {
                    OpenWorldView openWorldView = MenuManager.Instance.GetModalDialog(openWorldViewName) as OpenWorldView;

                    if (openWorldView != null)
                    {
                        // The dialog runtime resumes only after the open-world view has finished
                        // closing; until then the state set below waits.
                        Runtime.CloseView(openWorldView, () =>
                        {
                            DialogBoxSingle.Instance.Runtime.Continue();
                        });

                        // The dialog box opens right away, so it is ready when Continue fires.
                        Runtime.OpenView(MenuManager.Instance.GetModalDialog<DialogBoxSingle>(), null);

                        Runtime.SetState((IState)transitions[0].GetNextNode());

                        // Progress is saved right after the story state switches to the chosen
                        // branch.
                        LocalPlayer.Instance.Save();
                    }
                }
            }
        }

        /// <summary>
        /// Leave the open world and return to the main story.
        /// </summary>
        public void Exit()
        {
            StartStoryWithTransition(ExitSlotName);
        }
    }
}

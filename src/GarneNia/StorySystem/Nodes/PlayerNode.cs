using UnityEngine;
using elbeRo.Graphs;
using elbeRo.Attributes;
using elbeRo.AssetVerifier.Attributes;
using StoryTime.StoryStateMachine.Nodes;
using StoryTime.StoryStateMachine.Choices;
using StoryTime;
using elbeRo.Singleton;
using GarneNia.UI.Dialogs;
using GarneNia.UI.Dialogs.Story;
using elbeRo.StateMachine;
using StoryTime.Characters;
using GarneNia.Player;
using StoryTime.StoryStateMachine;
using SdkCore;
using elbeRo.UI.Window;

namespace GarneNia.StorySystem.Nodes
{
    /// <summary>
    /// Player nodes are character nodes spoken or thought by the player.  They always use the player's own character record.
    /// </summary>
    [AddComponentMenu("Create/Player Node")]
    public class PlayerNode : CharacterNode
    {
        /// <summary>
        /// Construct a player node.
        /// </summary>
        public PlayerNode() : base()
        {
            // Makes CharacterNode.GetCharacterRecord take the player branch as well; the override
            // below repeats that unconditionally.
            IsPlayer = true;
            // Marks the node with the player tag.
            Tag = StoryTags.Player;
        }

        /// <inheritdoc/>
        public override ICharacterRecord GetCharacterRecord()
        {
            return LocalPlayer.Instance.Record.PlayerCharacterRecord;
        }
    }
}

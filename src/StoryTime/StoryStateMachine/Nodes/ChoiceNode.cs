/*
 * A character node that branches through a list of choices instead of a direct successor:
 * GetNextNode returns null, and callers choose among the entries that GetValidChoices returns.
 * Instantiate copies each choice with the copied node as its parent, so choice text resolves
 * against the copy's tokens. Parameter queries add the choices' usage to the inherited node and
 * token checks. When enabled, an untagged node is given the player tag.
 */
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Extensions;
using elbeRo.Graphs;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Choices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace StoryTime.StoryStateMachine.Nodes
{
	public class ChoiceNode : CharacterNode, IChoiceNode
	{
		[SerializeField]
		[VerifyContiguous]
		protected List<AbstractChoice> choices = null;

		/// <summary>
		/// Valid only after OnEnable has created the list, since the getter reads Count directly.
		/// </summary>
		public int NumChoices { get { return choices.Count; } }

		protected override void OnEnable()
		{
			base.OnEnable();

			if (choices == null)
				choices = new List<AbstractChoice>();

			// Only an untagged node receives the default; an explicit tag is kept.
			if (CompareTag(StoryTags.Untagged))
				Tag = StoryTags.Player;
		}

		public override INode GetNextNode()
		{
			return null;
		}

		public override UnityEngine.Object Instantiate(IGraph parent, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			ChoiceNode choiceNode = base.Instantiate(parent, hideFlags) as ChoiceNode;
			StoryController storyController = (parent as Story).Controller as StoryController;

			choiceNode.choices.Clear();

			// Each choice copy is parented to the copied node, which TextChoice casts to a text
			// node when it resolves its text.
			for (int i = 0, imax = choices.Count; i < imax; i++)
				choiceNode.choices.Add(choices[i].Instantiate(choiceNode, hideFlags) as AbstractChoice);

			return choiceNode;
		}

		public IChoice GetChoiceAt(int index)
		{
			return choices[index];
		}

		public IChoice FindChoice(Predicate<IChoice> predicate)
		{
			// Returns the first match in list order, or null when none matches.
			for (int i = 0; i < NumChoices; i++)
			{
				IChoice choice = choices[i];

				if (predicate(choice))
					return choice;
			}

			return null;
		}

		public bool ChoiceExists(Predicate<IChoice> predicate)
		{
			for (int i = 0; i < NumChoices; i++)
			{
				IChoice choice = choices[i];

				if (predicate(choice))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Returns a list of valid choices based on transition predicates
		/// and validity
		/// </summary>
		public List<IChoice> GetValidChoices()
		{
			List<IChoice> validChoices = new List<IChoice>();

			for (int i = 0; i < NumChoices; i++)
			{
				IChoice choice = GetChoiceAt(i);

				// A choice needs to pass its own validation and then its transition check, and
				// ValidateTransitions is called only after Validate succeeds; valid choices keep
				// their list order.
				if (choice.Validate())
				{
					if (choice.ValidateTransitions())
					{
						validChoices.Add(choice);
					}
				}
			}

			return validChoices;
		}

		public override void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			base.CollectObjectsUsingParameters(list);

			//Collect parameters from choice predicates.
			for (int i = 0; i < choices.Count; i++)
			{
				AbstractChoice choice = choices[i];
				choice.CollectObjectsUsingParameters(list);
			}
		}

		public override void CollectObjectsUsingParameter(string name, IList<UnityEngine.Object> list)
		{
			base.CollectObjectsUsingParameter(name, list);

			//Collect parameters from choice predicates.
			for (int i = 0; i < choices.Count; i++)
			{
				AbstractChoice choice = choices[i];

				// Adds the choice object itself, not its parameters, to the list of objects that
				// reference the name.
				if (choice.IsUsingParameter(name))
					list.Add(choice);
			}
		}

		public override bool IsUsingParameter(string name)
		{
			bool used = base.IsUsingParameter(name);

			if (!used)
			{
				for (int i = 0; i < choices.Count; i++)
				{
					AbstractChoice choice = choices[i];

					//Collect parameters from choice predicates.		
					if (choice.IsUsingParameter(name))
						return true;
				}
			}

			return used;
		}
	}
}

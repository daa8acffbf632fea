/*
 * A story node whose text is a localization id. Resolving it looks up the localized string, then
 * replaces placeholders from the node's own tokens, then from the story controller's shared
 * tokens, and finally the player name placeholder. Instantiate gives each runtime copy its own
 * token objects, rebound by name to parameters of the runtime controller. The parameter queries
 * extend the base node checks with the parameter fields of each token.
 */
using elbeRo.AssetVerifier;
using elbeRo.AssetVerifier.Attributes;
using elbeRo.Attributes;
using elbeRo.Extensions;
using elbeRo.Graphs;
using elbeRo.Localization;
using elbeRo.StateMachine.Parameters;
using StoryTime.Player;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

namespace StoryTime.StoryStateMachine.Nodes
{
	public abstract class AbstractTextNode : StoryNode, ITextNode
	{
		[SerializeField]
		protected List<SerializedToken> tokens = new List<SerializedToken>();

		[SerializeField]
		[LocalizedString]
		[VerifyLocalizationAvailable(Serverity = MessageSeverity.Info)]
		[VerifyNotNullOrEmpty(Serverity = MessageSeverity.Info)]
		protected string text = null;
		[SerializeField]
		private bool useTapToContinue = true;

		/// <summary>
		/// Placeholder filled with the main player's name after all token substitutions have run.
		/// </summary>
		public const string PlayerNameLocaTokenKey = "{PLAYERNAME}";

		private const BindingFlags parameterBindingFlags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.FlattenHierarchy;

		public string Text { get { return text; } set { text = value; } }
		public bool UseTapToContinue { get { return useTapToContinue; } }
		public List<SerializedToken> LocaTokens { get { return tokens; } }

		protected override void OnEnable()
		{
			base.OnEnable();

			// Serialized data may leave the list null, and the loops below read its Count without
			// a null check.
			if (tokens == null)
				tokens = new List<SerializedToken>();
		}

		public override UnityEngine.Object Instantiate(IGraph parent, HideFlags hideFlags = HideFlags.HideAndDontSave)
		{
			AbstractTextNode textNode = base.Instantiate(parent, hideFlags) as AbstractTextNode;
			// The parent graph must be a Story whose controller is a StoryController, because
			// token copies bind their parameters to that controller.
			StoryController storyController = (parent as Story).Controller as StoryController;

			// The copy's list is cleared so it holds exactly one fresh token per source entry, in
			// the same order; null entries stay null so positions are kept.
			textNode.tokens.Clear();

			for (int i = 0, imax = tokens.Count; i < imax; i++)
				textNode.tokens.Add(tokens[i] != null ? tokens[i].Instantiate(storyController, hideFlags) as SerializedToken : null);

			return textNode;
		}

		public virtual string GetLocalizedText()
		{
			return GetLocalizedText(text);
		}

		public string GetLocalizedText(string locaId)
		{
			// A null or empty id yields an empty string without a localization lookup.
			if (string.IsNullOrEmpty(locaId))
				return string.Empty;

			string result = Localizer.Get(locaId);
			StoryController storyController = Controller as StoryController;

			//Perform global string replacements.
			result = SubstituteTokens(result, tokens);
			// Controller tokens are applied to text already substituted by the node's tokens, and
			// the player name placeholder is filled last from the main player.
			result = SubstituteTokens(result, storyController.LocaTokens);
			result = result.Substitute(PlayerNameLocaTokenKey, PlayerManager.Main.Name);

			return result;
		}

		private string SubstituteTokens(string localizedText, List<SerializedToken> tokensToSubstitute)
		{
			StoryController storyController = Controller as StoryController;

			for (int i = 0, imax = tokensToSubstitute.Count; i < imax; i++)
			{
				SerializedToken token = tokensToSubstitute[i];

				if (token != null)
				{
					// A token linked to a state machine parameter reads that parameter's current
					// StringValue from the controller by name; an unlinked token falls back to its
					// own Value formatting.
					if (token.Parameter.Parameter != null)
					{
						IStateMachineParameter parameter = storyController.GetParameter(token.Parameter.Parameter.Name);
						localizedText = localizedText.Substitute(token.Token, parameter.StringValue);
					}
					else
					{
						localizedText = localizedText.Substitute(token.Token, token.Value);
					}
				}
			}

			return localizedText;
		}

		public override void CollectObjectsUsingParameters(IList<AbstractParameter> list)
		{
			base.CollectObjectsUsingParameters(list);

			for (int i = 0, imax = tokens.Count; i < imax; i++)
			{
				SerializedToken token = tokens[i];

				if (token != null)
					token.CollectObjectsUsingParameters(list);
			}
		}

		/// <summary>
		/// Tokens are checked only when the base node does not already use the name, and the method
		/// returns true at the first token that does.
		/// </summary>
		public override bool IsUsingParameter(string name)
		{
			bool used = base.IsUsingParameter(name);

			if (!used)
			{
				for (int i = 0, imax = tokens.Count; i < imax; i++)
				{
					SerializedToken token = tokens[i];

					if (token != null)
					{
						used = token.IsUsingParameter(name);

						if (used)
							return used;
					}
				}
			}

			return used;
		}
	}
}

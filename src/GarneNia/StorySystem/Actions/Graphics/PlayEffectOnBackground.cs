using GarneNia.Rendering;
using elbeRo.EffectSystem;
using elbeRo.StateMachine.Parameters;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Graphics
{
	/// <summary>
	/// Story action that plays an elbeRo <see cref="EffectComponent"/> effect associated
	/// with a <see cref="Background"/> instance.
	/// </summary>
	[AddComponentMenu("Raltarix/Graphics/Graphics: Play Effect On Background")]
	public sealed class PlayEffectOnBackground : AbstractGraphicsAction
	{
		/// <summary>
		/// Name of the effect to play.  This name lookup will take precedence over the <see cref="effect"/> property if set.
		/// </summary>
		[SerializeField]
		[Tooltip("Specify the effect by name.")]
		private string effectName = null;

		/// <summary>
		/// Scriptable object definition of the effect to play.  This setting will be ignored if the <see cref="effectName"/> attribute is used to lookup the effect.
		/// </summary>
		[SerializeField]
		private EffectSettings effect = null;

		/// <summary>
		/// Point of interest name on the <see cref="Background"/> used to determine where effects will be played at.
		/// </summary>
		[SerializeField]
		private string poiName = null;

		/// <summary>
		/// Storage location of the effect component instance.
		/// </summary>
		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
		private ObjectParameter store = null;

		#region AbstractAction Interface Implementations

		/// <inheritdoc />
		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Background background = BackgroundManager.Current;

			BackgroundPOI poi;

			// Nothing plays if there is no current background or the named point of interest is
			// missing on it.
			if (background && background.TryGetPOI(poiName, out poi))
			{
				// As in the story view variant, the effect name takes precedence over the settings
				// asset.
				if(!string.IsNullOrEmpty(effectName))
				{
					// Parenting to the background transform means the effect moves and is cleaned
					// up with the background.
					var played = EffectManager.Play(effectName, background.transform, poi.WorldPosition, Quaternion.identity);
					if (store != null)
						store.Value = played;
				}
				else if(effect)
				{
					var played = EffectManager.Play(effect, background.transform, poi.WorldPosition, Quaternion.identity);
					if (store != null)
						store.Value = played;
				}
			}
		}

		#endregion
	}
}

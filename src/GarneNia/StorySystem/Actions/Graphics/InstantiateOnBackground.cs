/*
 * Spawns a prefab through the current background's Instantiate, passing a point-of-interest name,
 * when its state is entered, and optionally saves the new instance in a GameObject parameter. The
 * background comes from BackgroundManager rather than the story runtime.
 */
using GarneNia.Rendering;
using StoryTime.StoryStateMachine.Actions;
using UnityEngine;
using elbeRo.StateMachine.Parameters;
using ParameterAttribute = elbeRo.StateMachine.Parameters.ParameterAttribute;

namespace GarneNia.StorySystem.Actions.Graphics
{
	[AddComponentMenu("Raltarix/Graphics/Graphics: Instantiate On Background")]
	public sealed class InstantiateOnBackground : AbstractGraphicsAction
	{
		[SerializeField]
		private GameObject prefab = null;

		[SerializeField]
		private string poiName = null;

		[SerializeField]
		[Parameter(AllowedType = ParameterAttribute.Type.ParameterReference, Optional = ParameterAttribute.OptionalType.Optional)]
		private GameObjectParameter store = null;

		public override void OnStateEnter()
		{
			base.OnStateEnter();

			Background currentBackground = BackgroundManager.Current;

			// With no current background nothing is created and the store is left untouched.
			if (currentBackground)
			{
				// The store is marked optional, so it is written only when it is assigned.
				GameObject instance = currentBackground.Instantiate(prefab, poiName);
				if (store != null)
				{
					store.Value = instance;
				}
			}
		}
	}
}

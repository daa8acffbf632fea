/*
 * Shows one character's avatar on a GameObject and builds the attachments of the current skin and
 * expression onto this object's child transforms. SetCharacter links the runtime to a record's
 * controller, and the Controller setter registers it so later controller calls reach it; OnDestroy
 * unregisters it. Every SetAvatar path first clears the current skin and expression, then resolves
 * names or falls back to defaults, and applies the skin before the expression. The record-based
 * paths build attachments from the record's saved customizations. Relationship callbacks from the
 * controller play an effect at the Face child.
 */
using System;

using UnityEngine;

using elbeRo;
using elbeRo.General;
using elbeRo.Extensions;
using elbeRo.EffectSystem;
using elbeRo.Pooling;

namespace GarneNia.Character
{ 
	public class AvatarRuntime : CachedMonoBehaviour
	{
		public Avatar Avatar { get; private set; }

		private CharacterController controller;
		/// <summary>
		/// Inside this namespace, CharacterController is the game's own controller class, not
		/// Unity's. The setter unregisters from the old controller before it registers with the new
		/// one, so through this property a runtime is listed with at most one controller. Assigning
		/// null only unregisters.
		/// </summary>
		public CharacterController Controller
		{
			get
			{
				return controller;
			}
			private set
			{
				if (this.controller)
				{
					this.controller.RemoveRuntime(this);
				}
				this.controller = value;
				if (this.controller)
				{
					this.controller.AddRuntime(this);
				}
			}
		}

		private Expression currentExpression;
		private Skin currentSkin;

		private bool showRelationshipEffects = true;
		public bool ShowRelationShopEffects
		{
			get
			{
				return this.showRelationshipEffects;
			}
			set
			{
				this.showRelationshipEffects = value;
			}
		}

		/// <summary>
		/// Removes this runtime from its controller's list so the controller stops calling into a
		/// destroyed object.
		/// </summary>
		void OnDestroy()
		{
			Controller = null;
		}

		/// <summary>
		/// Throws EditorOnlyException outside play mode. The record's controller becomes this
		/// runtime's controller. The avatar is applied only when the record has one, and empty
		/// names fall back to the record's saved skin and expression.
		/// </summary>
		public void SetCharacter(ICharacterRecord characterRecord, string skinName = null, string expressionName = null)
		{// should only be assigned at runtime!
			if (Application.isPlaying)
			{
				Controller = characterRecord.Controller;

				var avatar = characterRecord.Avatar;
				if (avatar)
				{
					SetAvatar(avatar, characterRecord, skinName, expressionName);
				}
			}
			else
			{
				throw new elbeRo.Exceptions.EditorOnlyException("Character records should only be assigned at runtime.");
			}
		}

		private void SetAvatar(Avatar avatar, ICharacterRecord characterRecord, string skinName = null, string expressionName = null)
		{
			Avatar = avatar;

			currentExpression = null;
			currentSkin = null;

			skinName = !string.IsNullOrEmpty(skinName) ? skinName : characterRecord.SkinName;
			expressionName = !string.IsNullOrEmpty(expressionName) ? expressionName : characterRecord.ExpressionName;;
			SetSkinAndExpression(characterRecord, skinName, expressionName);
		}

		/// <summary>
		/// This overload is the one the controller calls with the record's saved names. Empty names
		/// fall back to the names of the avatar's InitialSkin and DefaultExpression, which are then
		/// looked up in the avatar again.
		/// </summary>
		public void SetAvatar(Avatar avatar, string skinName = null, string expressionName = null)
		{
			Avatar = avatar;

			currentExpression = null;
			currentSkin = null;

			skinName = !string.IsNullOrEmpty(skinName) ? skinName : avatar.InitialSkin.name;
			expressionName = !string.IsNullOrEmpty(expressionName) ? expressionName : avatar.DefaultExpression.name;
			SetSkinAndExpression(skinName, expressionName);
		}
		/// <summary>
		/// With an avatar, this also renames the GameObject after the avatar and fills null
		/// arguments with the avatar's defaults. With no avatar, the given skin and expression are
		/// applied as they are.
		/// </summary>
		public void SetAvatar(Avatar avatar, Skin skin = null, Expression expression = null)
		{
			Avatar = avatar;

			currentExpression = null;
			currentSkin = null;

			if (avatar)
			{
				this.gameObject.name = avatar.name;
				skin = skin ? skin : avatar.InitialSkin;
				expression = expression ? expression : avatar.DefaultExpression;
			}
			SetSkinAndExpression(skin, expression);
		}

		private void SetSkinAndExpression(string skinName, string expressionName)
		{
			Skin skin = Avatar.FindFirstSkin(s => s.name.Equals(skinName));
			Expression expression = Avatar.FindFirst(e => e.name.Equals(expressionName));
			SetSkinAndExpression(skin, expression);
		}

		private void SetSkinAndExpression(ICharacterRecord characterRecord, string skinName = null, string expressionName = null)
		{
			skinName = !string.IsNullOrEmpty(skinName) ? skinName : characterRecord.SkinName;
			expressionName = !string.IsNullOrEmpty(expressionName) ? expressionName : characterRecord.ExpressionName;

			Skin skin = Avatar.FindFirstSkin(s => s.name.Equals(skinName));
			Expression expression = Avatar.FindFirst(e => e.name.Equals(expressionName));
			// The skin is applied before the expression; currentExpression is set first so skin
			// attachments are built with the new expression.
			currentExpression = expression;
			SetSkin(skin, characterRecord);
			SetExpression(expression, characterRecord);
		}

		/// <summary>
		/// The skin gets the new expression's name explicitly because SetAvatar has just cleared
		/// currentExpression, so SetSkin's fallback would find nothing. Example: with Default and
		/// Neutral, Default's attachments are built for Neutral, and then Neutral's own attachments
		/// are built.
		/// </summary>
		private void SetSkinAndExpression(Skin skin, Expression expression)
		{
			SetSkin(skin, expression != null ? expression.name : null);
			SetExpression(expression);
		}

		/// <summary>
		/// Public skin changes leave currentExpression unchanged, so with no expression given,
		/// attachments are built for the expression already shown.
		/// </summary>
		public void SetSkin(string skinName, string expression = null)
		{
			Skin skin = Avatar.FindFirstSkin(s => s.name.Equals(skinName));
			SetSkin(skin, expression);
		}

		public void SetSkin(string skinName, ICharacterRecord characterRecord)
		{
			Skin skin = Avatar.FindFirstSkin(s => s.name.Equals(skinName));
			SetSkin(skin, characterRecord);
		}

		/// <summary>
		/// When the expression argument is null, attachments take the name of the current
		/// expression.
		/// </summary>
		void SetSkin(Skin skin, string expression = null)
		{
			currentSkin = skin;
			if (skin)
			{
				skin.InstantiateAttachments(this, expression ?? (currentExpression != null ? currentExpression.name : null));
			}
		}

		private void SetSkin(Skin skin, ICharacterRecord characterRecord)
		{
			currentSkin = skin;
			if (skin)
			{
				skin.InstantiateAttachmentsFromRecord(this, characterRecord, currentExpression != null ? currentExpression.name : null);
			}
		}

		public void SetExpression(string expressionName, ICharacterRecord record)
		{
			Expression expression = Avatar.FindFirst(e => e.name.Equals(expressionName));
			SetExpression(expression, record);
		}

		void SetExpression(Expression expression)
		{
			currentExpression = expression;
			if (expression)
			{
				expression.OverrideAttachments(this);
				expression.InstantiateAttachments(this, expression.name);
			}
		}

		void SetExpression(Expression expression, ICharacterRecord record)
		{
			currentExpression = expression;
			if (expression)
			{
				expression.OverrideAttachments(this);
				expression.InstantiateAttachmentsFromRecord(this, record, expression.name);
			}
		}

		/// <summary>
		/// Writes ±1 to the x scale whatever its previous size: a local scale of (2, 2, 2),
		/// flipped, becomes (-1, 2, 2).
		/// </summary>
		public void FlipX(bool flip)
		{
			Vector3 scale = cachedTransform.localScale;
			scale.x = flip ? -1 : 1;
			cachedTransform.localScale = scale;
		}

		/// <summary>
		/// Walks the children from the last index down, so detaching a matching child does not
		/// shift the indices still to visit. Each match is unparented before it is destroyed.
		/// </summary>
		public void DestroyAllSlotsWithName(string slotName)
		{
			for (int i = transform.childCount - 1; i >= 0; i--)
			{
				var child = transform.GetChild(i);
				if (child.name.Equals(slotName))
				{
					child.transform.parent = null;
					child.gameObject.Destroy();
				}
			}
		}

		/// <summary>
		/// Returns the child index that a slot's transform has or should take. A slot already
		/// present as a child returns that child's index. Otherwise it counts the leading children
		/// whose slot comes before this slot in Avatar.Slots and stops at the first that does not.
		/// Example: with slots Body, Hair, Hat and children Body, Hat, asking for Hair counts Body
		/// (0 &lt; 1), stops at Hat (2), and returns 1.
		/// </summary>
		public int GetRuntimeTransformIndex(Slot slot)
		{
			using (var childNames = CachedList<string>.Get())
			{
				for (int i = 0; i < transform.childCount; i++)
				{
					childNames.Add(transform.GetChild(i).name);
				}
				if (childNames.Contains(slot.name))
				{
					return childNames.IndexOf(slot.name);
				}
				else
				{
					var slotIndex = Avatar.Slots.IndexOf(slot);
					int runtimeIndex = 0;
					for (int i = 0; i < childNames.Count; i++)
					{
						var childSlot = Avatar.GetSlotIndex(childNames[i]);
						if (childSlot < slotIndex)
						{
							runtimeIndex++;
						}
						else
						{
							break;
						}
					}
					return runtimeIndex;
				}
			}

		}

		public void OnRelationshipChanged(ICharacterRecord characterRecord, float value)
		{
			PlayRelationshipChangedEffect(value);
		}
		public void OnSetRelationship(ICharacterRecord characterRecord, float value)
		{
			PlayRelationshipChangedEffect(value);
		}

		/// <summary>
		/// Negative values play the decrease effect; zero and positive values play the increase
		/// effect, at the direct child named Face. The set callback receives the resulting total,
		/// so setting -5 shows decrease even when the old value was -10.
		/// </summary>
		private void PlayRelationshipChangedEffect(float value)
		{
			if (ShowRelationShopEffects)
			{
				var face = cachedTransform.Find("Face");
				if (value < 0.0f)
				{
					EffectManager.Play("fx_ui_relation_decrease", position: face.position);
				}
				else
				{
					EffectManager.Play("fx_ui_relation_increase", position: face.position);
				}
			}
		}
	}
}

/*
 * Base asset for one customization behaviour, identified by a GUID that saved behaviour records
 * point back to; subclasses create the matching record.
 */
using System;

using UnityEngine;

using elbeRo;
using elbeRo.Database;
using elbeRo.Serialization;
using elbeRo.Exceptions;

namespace GarneNia.Character.Customization
{
	public abstract class AbstractCustomizationBehaviour : IdAsset, ICustomizationBehaviour
	{
		[SerializeField][HideInInspector]
		private CustomizationSettings customization;
		public CustomizationSettings Customization
		{
			get { return customization; }
			set
			{
				// Can be set only in the editor outside play mode; player builds and play mode
				// throw.
				if (!Application.isEditor || Application.isPlaying)
				{
					throw new EditorOnlyException();
				}
				this.customization = value;
			}
		}

		/// <summary>
		/// A new GUID is assigned only when Id is empty, so an existing id survives reloads and
		/// saved records keep matching it.
		/// </summary>
		protected virtual void OnEnable()
		{
			hideFlags = HideFlags.HideInHierarchy;
			if (String.IsNullOrEmpty(this.Id))
			{
				var guid = System.Guid.NewGuid().ToString();
				SetId(guid);
			}
		}

		public abstract AbstractCustomizationBehaviourRecord CreateRecord();
	}
}

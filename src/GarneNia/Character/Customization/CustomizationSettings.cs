/*
 * Holds one customization option as an id asset: a preview sprite, a slot category chosen from a
 * four-name popup, and an ordered list of behaviour components. The create methods make an empty
 * root named after the target slot, then ask each attachment behaviour in list order to build a
 * child under it; with a record, each behaviour gets its own saved record when one exists. The
 * search methods skip entries that Unity reports as destroyed or missing.
 */
using elbeRo.Attributes;
using elbeRo.Database;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace GarneNia.Character.Customization
{
	public sealed class CustomizationSettings : IdAsset
	{
		[SerializeField]
		[Preview(typeof(Sprite))]
		private Sprite image;

		[SerializeField]
		[StringPopup("Hair",
					 "Face",
					 "Cloth",
					 "Misc")]
		private string slot;

		/// <summary>
		/// Hidden from the inspector and changed only through AddBehaviour and RemoveBehaviourAt;
		/// its order sets build and search order.
		/// </summary>
		[SerializeField]
		[HideInInspector]
		private List<AbstractCustomizationBehaviour> behaviours;

		public Sprite Image
		{
			get
			{
				return image;
			}
		}

		public string Slot
		{
			get
			{
				return slot;
			}
		}

		/// <summary>
		/// Makes sure the list exists, since every method here reads it without a null check.
		/// </summary>
		private void OnEnable()
		{
			if (behaviours == null)
				behaviours = new List<AbstractCustomizationBehaviour>();
		}

		public GameObject CreateAttachmentFromRecord(CustomizationAttachmentRecord customizationRecord, Slot slot, string expression = null)
		{
			var obj = new GameObject(slot.name);
			var behaviours = new List<AbstractAttachmentBehaviour>();

			// Keeps only AbstractAttachmentBehaviour entries; other customization behaviours take
			// no part in building.
			GetBehaviours(behaviours);
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				GameObject attachmentObj = null;
				AbstractCustomizationBehaviourRecord record;
				// A behaviour with no saved record falls back to its default build.
				if (customizationRecord.TryGetBehaviourRecord(behaviour, out record))
				{
					attachmentObj = behaviour.CreateAttachmentFromRecord(record, slot, expression);
				}
				else
				{
					attachmentObj = behaviour.CreateAttachment(slot, expression);
				}
				// A behaviour may return null, as an image with a non-matching expression does; if
				// no child is made at all, the root keeps its default pose but is still returned.
				if (attachmentObj)
				{
					attachmentObj.transform.SetParent(obj.transform);
					obj.transform.localPosition = slot.Position;
					obj.transform.localRotation = slot.Rotation;
					obj.transform.localScale = slot.Scale;
				}
			}

			return obj;
		}

		public GameObject CreateAttachment(Slot slot, string expression = null)
		{
			var obj = new GameObject(slot.name);
			var behaviours = new List<AbstractAttachmentBehaviour>();

			GetBehaviours(behaviours);
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				var attachmentObj = behaviour.CreateAttachment(slot, expression);
				if (attachmentObj)
				{
					attachmentObj.transform.SetParent(obj.transform);
					obj.transform.localPosition = slot.Position;
					obj.transform.localRotation = slot.Rotation;
					obj.transform.localScale = slot.Scale;
				}
			}

			return obj;
		}

		public void AddBehaviour(AbstractCustomizationBehaviour behaviour)
		{
			behaviours.Add(behaviour);
		}

		public ICustomizationBehaviour GetBehaviourAt(int index)
		{
			// Throws for an index outside the list, unlike RemoveBehaviourAt, which ignores it.
			return behaviours[index];
		}

		public T GetBehaviour<T>() where T : class, ICustomizationBehaviour
		{
			// Returns the first match in list order, so a later behaviour of the same type is
			// never found here.
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				if (behaviour && typeof(T).IsAssignableFrom(behaviour.GetType()))
					return behaviour as T;
			}

			return null;
		}

		public ICustomizationBehaviour GetBehaviour(Type type)
		{
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
					return behaviour;
			}

			return null;
		}

		public void GetBehaviours<T>(IList<T> results) where T : class, ICustomizationBehaviour
		{
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				if (behaviour && behaviour is T)
					results.Add(behaviour as T);
			}
		}

		public void GetBehaviours(IList<ICustomizationBehaviour> results, Type type)
		{
			for (int i = 0, c = behaviours.Count; i < c; ++i)
			{
				var behaviour = behaviours[i];
				if (behaviour && type.IsAssignableFrom(behaviour.GetType()))
					results.Add(behaviour);
			}
		}

		public ICustomizationBehaviour[] GetBehaviours()
		{
			// Copies the list, destroyed entries included.
			return behaviours.ToArray();
		}

		public int GetBehaviourCount()
		{
			return behaviours.Count;
		}

		public void RemoveBehaviourAt(int index)
		{
			if (0 <= index && index < behaviours.Count)
			{
				behaviours.RemoveAt(index);
			}
		}
	}
}

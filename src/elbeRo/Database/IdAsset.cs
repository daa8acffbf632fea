using UnityEngine;

namespace elbeRo.Database
{
	/// <summary>
	/// An asset with an id, by which databases and saved records find it.
	/// </summary>
	public abstract class IdAsset : ScriptableObject, IIdAsset
	{
		public static readonly string InvalidId = null;

		[SerializeField]
		[HideInInspector]
		private string id = InvalidId;

		public string Id
		{
			get { return id; }
		}

		protected void SetId(string id)
		{
			this.id = id;
		}

		/// <summary>
		/// A new asset gets a Guid as its id.
		/// </summary>
		protected virtual void OnEnable()
		{
			if (string.IsNullOrEmpty(id))
			{
				id = System.Guid.NewGuid().ToString();
			}
		}
	}
}

using UnityEngine;

namespace elbeRo.Graphs
{
	/// <summary>
	/// Base of every object of a graph asset: a sub-asset with a Guid that survives cloning, so a
	/// runtime copy can be matched to its template.
	/// </summary>
	public abstract class AbstractGraphObject : ScriptableObject, IGraphObject
	{
		[SerializeField]
		[HideInInspector]
		private string guid;

		[SerializeField]
		[HideInInspector]
		private int guidHash;

		public string Guid
		{
			get { return guid; }
		}

		public int GuidHash
		{
			get { return guidHash; }
		}

		public abstract IGraphController Controller
		{
			get;
		}

		public void InitGuid()
		{
			guid = System.Guid.NewGuid().ToString();
			guidHash = GraphUtilities.StableHash(guid);
		}

		/// <summary>
		/// A new object gets its Guid here; an authored one without a hash gets the hash of its Guid.
		/// </summary>
		protected virtual void OnEnable()
		{
			if (string.IsNullOrEmpty(guid))
			{
				InitGuid();
			}
			else if (guidHash == 0)
			{
				guidHash = GraphUtilities.StableHash(guid);
			}
		}
	}
}

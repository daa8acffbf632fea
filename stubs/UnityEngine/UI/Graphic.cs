// Stand-in of the Unity engine (not the engine): the base of the UI components that show something; it keeps its colour and material, nothing is drawn.
namespace UnityEngine.UI
{
	using UnityEngine.EventSystems;

	public abstract class Graphic : UIBehaviour
	{
		private static Material defaultGraphicMaterial;
		private Material materialValue;

		public RectTransform rectTransform { get { return (RectTransform)this.transform; } }

		public virtual Color color { get; set; } = Color.white;

		/// <summary>Whether a pointer over the graphic hits it (and so reaches the handlers on its object and parents).</summary>
		public virtual bool raycastTarget { get; set; } = true;

		/// <summary>The UI default material, shared by the graphics that set none (as in Unity).</summary>
		public virtual Material defaultMaterial
		{
			get { return Graphic.defaultGraphicMaterial ?? (Graphic.defaultGraphicMaterial = new Material((Shader)null) { name = "Default UI Material" }); }
		}

		public virtual Material material
		{
			get { return this.materialValue != null ? this.materialValue : this.defaultMaterial; }
			set { this.materialValue = value; }
		}

		/// <summary>Unity fades the rendered alpha over the duration; nothing is rendered here, so there is nothing to fade.</summary>
		public virtual void CrossFadeAlpha(float alpha, float duration, bool ignoreTimeScale) { }

		/// <summary>Sizes the rect to the graphic's own content.</summary>
		public virtual void SetNativeSize() { }
	}
}

// Stand-in of the Unity engine (not the engine): a component that can be enabled and disabled.
namespace UnityEngine
{
	public class Behaviour : Component
	{
		private bool enabledValue = true;
		private bool enabledSent;

		public bool enabled
		{
			get { return this.enabledValue; }
			set
			{
				if (this.enabledValue == value)
					return;
				this.enabledValue = value;
				if (this.gameObject != null && this.gameObject.activeInHierarchy)
				{
					if (value)
						this.Activated();
					else
						this.Deactivated();
				}
			}
		}

		public bool isActiveAndEnabled { get { return this.enabledValue && this.gameObject != null && this.gameObject.activeInHierarchy; } }

		internal override void Activated()
		{
			base.Activated();
			if (this.enabledValue && !this.enabledSent && !this.destroyed && this.gameObject.activeInHierarchy)
			{
				this.enabledSent = true;
				Messages.Send(this, "OnEnable");
			}
		}

		internal override void Deactivated()
		{
			if (this.enabledSent)
			{
				this.enabledSent = false;
				Messages.Send(this, "OnDisable");
			}
		}
	}
}

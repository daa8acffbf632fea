namespace GarneNia.UI.Menus
{
    using System;
    using elbeRo.Singleton;
    using elbeRo.UI;
    using elbeRo.UI.Window;

    /// <summary>
    /// Abstract Raltarix menu.
    /// </summary>
    /// <seealso cref="elbeRo.UI.Window.Menu" />
    public abstract class AbstractMenu : Menu
    {
        /// <summary>Resets the navigation so we can not navigate back.</summary>
        protected override void OnEnable()
        {
            // Clearing history before the base enable means this menu always starts a fresh
            // navigation stack, so back cannot return past it.
            MenuManager.Instance.ClearNavigationHistory();
            base.OnEnable();
        }

        /// <summary>Activates the menu.</summary>
        /// <param name="onComplete">The on complete.</param>
        public override void Activate(Action onComplete = null)
        {
            // Input stays blocked during the activation transition and is re-enabled only after it
            // completes, before the caller's callback runs.
            this.SetInteractable(false);
            base.Activate(() =>
            {
                this.SetInteractable(true);
                if (onComplete != null)
                {
                    onComplete();
                }
            });
        }

        /// <summary>Deactivates the menu</summary>
        /// <param name="onComplete">The on complete.</param>
        public override void Deactivate(Action onComplete = null)
        {
            // Input is blocked at the start of deactivation and is not restored here.
            this.SetInteractable(false);
            base.Deactivate(onComplete);
        }

        /// <summary>Activates the menu immediately.</summary>
        public override void ActivateImmediately()
        {
            base.ActivateImmediately();

            // The immediate variants set interactability after the base call because no transition
            // has to finish first.
            this.SetInteractable(true);
        }

        /// <summary>Deactivates the menu immediately.</summary>
        public override void DeactivateImmediately()
        {
            base.DeactivateImmediately();

            this.SetInteractable(false);
        }
    }
}

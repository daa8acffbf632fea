/*
 * Animates the gem balance text, resting on the local player's recorded gem count formatted with
 * ToCredits. Whenever gems increase, it emits 12 particles from a ParticleSystem on the text or
 * one of its ancestors before handing the change to the base class.
 */
using GarneNia.Extensions;
using GarneNia.Player;
using UnityEngine;
using UnityEngine.UI;

namespace GarneNia.UI
{
	public class GemsTextAnimator : CurrencyTextAnimator
    {
		#region Properties
        protected override string CurrencyKeyString
        {
            get { return Currency.Gems; }
        }

        protected override string DefaultCurrencyValueString
        {
            get { return LocalPlayer.Instance.Record.Gems.ToCredits(); }
        }
		#endregion
		#region ctors
        public GemsTextAnimator(Text currencyText, float incrementWaitTime = 0.05f) : base(currencyText, incrementWaitTime) {}
		#endregion
        public override void HandleCurrencyChangedEvent(IPlayer player, string currencyKey, int oldAmount, int newAmount)
        {
            if (currencyKey == Currency.Gems && newAmount > oldAmount)
            {
                // Particles fire even when the base class drops the change because another one is
                // still animating.
                var particles = CurrencyText.gameObject.GetComponentInParent<ParticleSystem>();
                if (particles != null)
                {
                    particles.Emit(12);
                }
            }
            base.HandleCurrencyChangedEvent(player, currencyKey, oldAmount, newAmount);
        }
    }
}

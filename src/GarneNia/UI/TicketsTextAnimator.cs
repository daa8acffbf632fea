/*
 * Animates the ticket text, resting on GUIUtility's tickets text, and also listens for changes to
 * the ticket replenish time. When such a change arrives, it pauses the shared balance coroutine
 * and runs its own per-frame countdown of the replenish time. It then resumes the balance
 * coroutine with Continue.
 */
using GarneNia.Player;
using NorleRel.BaaS.Request.Events;
using elbeRo.EventSystems;
using elbeRo.EventSystems.Events;
using elbeRo.Extensions;
using elbeRo.General;
using elbeRo.Singleton;
using System;
using System.Collections;
using UnityEngine.UI;

namespace GarneNia.UI
{
	public class TicketsTextAnimator : CurrencyTextAnimator
    {
		#region Properties
        protected override string CurrencyKeyString
        {
            get { return Currency.Tickets; }
        }

        protected override string DefaultCurrencyValueString
        {
            get { return GUIUtility.GetTicketsText(); }
        }
		#endregion
		#region ctors
        public TicketsTextAnimator(Text currencyText, float incrementWaitTime = 0.05f) : base(currencyText, incrementWaitTime) {}
		#endregion

        public override void HookEvents()
        {
            base.HookEvents();
            AbstractSingleton<EventSystem>.Instance.AddListener<ModifyTicketReplenishTimeEvent>(HandleModifyTicketReplenishTimeEvent);
        }

        public override void UnHookEvents()
        {
            base.UnHookEvents();
            AbstractSingleton<EventSystem>.Instance.RemoveListener<ModifyTicketReplenishTimeEvent>(HandleModifyTicketReplenishTimeEvent);
        }
        private void HandleModifyTicketReplenishTimeEvent(ModifyTicketReplenishTimeEvent @event)
        {
            // Pausing keeps the balance coroutine from overwriting the text during the countdown.
            Pause();
            Coroutine.Create(DisplayAnimatedTicketsText(@event.OldReplenishTime, @event.DeltaSeconds));
        }
        private IEnumerator DisplayAnimatedTicketsText(TimeSpan oldReplenishTime, int deltaSeconds)
        {
            // deltaSeconds is divided as an integer and the target is clamped at zero. For
            // example, old 30 minutes with delta -150 gives target 28 and deltaMinutes -2, with
            // frames showing 29 and then 28 minutes. Old 1 minute with delta -300 stops at 0.
            int targetMinutes = Math.Max((int)(oldReplenishTime.TotalMinutes + deltaSeconds / 60), 0);
            int deltaMinutes = (int)(targetMinutes - oldReplenishTime.TotalMinutes);
            int modifier = 1;
            int current = 0;
            while (current < Math.Abs(deltaMinutes))
            {
                current += modifier;
                CurrencyText.text = oldReplenishTime.Add(TimeSpan.FromMinutes(current * Math.Sign(deltaMinutes))).ToDynamicTimeString("D");
                // Advances one minute per frame, so the countdown's length depends on the frame
                // rate.
                yield return null;
            }
            Continue();
        }
    }
}

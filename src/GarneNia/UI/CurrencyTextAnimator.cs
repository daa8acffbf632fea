/*
 * Drives a UI Text that shows one currency balance through a single endless coroutine, and
 * subclasses supply the currency key to watch and the resting text. HookEvents subscribes to the
 * local player's balance-changed event, which stores at most one pending old/new pair in
 * BalanceChange. The coroutine is created on the first Continue and either counts the text through
 * that change step by step or refreshes the resting text every 0.9 seconds. Pause and Continue
 * suspend and resume that same coroutine, so Continue has to run before Pause. HookEvents and
 * UnHookEvents are meant to be called in pairs.
 */
using GarneNia.Extensions;
using GarneNia.Player;
using elbeRo.General;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using Coroutine = elbeRo.General.Coroutine;

namespace GarneNia.UI
{
    public abstract class CurrencyTextAnimator
    {
		#region Properties
        /// <summary>
        /// Seconds waited between one-unit steps of the count animation; a change of 100 at 0.05
        /// takes 5 seconds.
        /// </summary>
        public float IncrementWaitTime { get; set; }
        protected Text CurrencyText { get; private set; }
        /// <summary>
        /// Pending change to animate; null means the resting text is shown. The animation clears it
        /// when it finishes.
        /// </summary>
        protected CurrencyBalanceChange BalanceChange { get; set; }
        protected Coroutine TextCoroutine { get; private set; }
        protected abstract string CurrencyKeyString { get; }
        protected abstract string DefaultCurrencyValueString { get; }
		#endregion
		#region ctors
        public CurrencyTextAnimator(Text currencyText, float incrementWaitTime)
        {
            CurrencyText = currencyText;
            IncrementWaitTime = incrementWaitTime;
        }
		#endregion
        public void Continue()
        {
            if (TextCoroutine == null)
            {
                // The coroutine is created only when first needed; later calls reuse it and just
                // resume it.
                TextCoroutine = Coroutine.Create(DisplayCurrencyText());
            }
            TextCoroutine.Continue();
        }
        public void Pause()
        {
            TextCoroutine.Pause();
        }
        public virtual void HookEvents()
        {
            LocalPlayer.Instance.OnCurrencyBalanceChanged += HandleCurrencyChangedEvent;
        }
        public virtual void UnHookEvents()
        {
            LocalPlayer.Instance.OnCurrencyBalanceChanged -= HandleCurrencyChangedEvent;
        }
        public virtual void HandleCurrencyChangedEvent(IPlayer player, string currencyKey, int oldAmount, int newAmount)
        {
            // Only the first change is kept while one is pending, so changes that arrive during an
            // animation are dropped, not queued.
            if (currencyKey == CurrencyKeyString && BalanceChange == null)
            {
                BalanceChange = new CurrencyBalanceChange(oldAmount, newAmount);
            }
        }
        private IEnumerator DisplayCurrencyText()
        {
            while (true)
            {
                // A change that arrives during the 0.9-second wait is picked up only after the
                // wait ends.
                if (BalanceChange != null)
                {
                    yield return DisplayAnimatedCurrencyText(BalanceChange);
                }
                else
                {
                    CurrencyText.text = DefaultCurrencyValueString;
                    yield return new WaitForSeconds(0.9f);
                }
            }
        }

        private IEnumerator DisplayAnimatedCurrencyText(CurrencyBalanceChange balanceChange)
        {
            // Counts in steps of one toward the difference. For example, old 10 and new 13 shows
            // 11, 12, 13, while old 10 and new 7 shows 9, 8, 7. A zero difference skips the loop
            // and just clears the change.
            int currencyGained = balanceChange.NewAmount - balanceChange.OldAmount;
            int increment = 1;
            int counter = 0;
            while (counter < Math.Abs(currencyGained))
            {
                counter += increment;
                CurrencyText.text = (balanceChange.OldAmount + Math.Sign(currencyGained) * counter).ToCredits();
                yield return new WaitForSeconds(IncrementWaitTime);
            }
            // Clearing lets the next balance change be recorded and sends the outer loop back to
            // the resting text.
            BalanceChange = null;
            yield break;
        }
		
		#region Helpers
        public class CurrencyBalanceChange
        {
            public CurrencyBalanceChange(int oldAmount, int newAmount)
            {
                OldAmount = oldAmount;
                NewAmount = newAmount;
            }

            public int OldAmount { get; set; }

            public int NewAmount { get; set; }
        }
		#endregion
    }
}

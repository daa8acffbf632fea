using UnityEngine;

namespace Facebook.Unity.Example
{
    internal class Pay : MenuBase
    {
        // Pay Dialog
        private string payProduct = string.Empty;

        protected override void GetGui()
        {
            this.LabelAndTextField("Product: ", ref this.payProduct);

            if (this.Button("Call Pay"))
            {
                this.CallFBPay();
            }

            GUILayout.Space(10);
        }

        /// <summary>
        /// Opens the canvas pay dialog for the entered product with quantity one; every optional
        /// argument stays null.
        /// </summary>
        private void CallFBPay()
        {
            FB.Canvas.Pay(
                product: this.payProduct,
                action: "purchaseitem",
                quantity: 1,
                quantityMin: null,
                quantityMax: null,
                requestId: null,
                pricepointId: null,
                testCurrency: null,
                callback: this.HandleResult);
        }
    }
}

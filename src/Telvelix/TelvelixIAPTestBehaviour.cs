/*
 * Shows a test screen with one buy button per product and logs every IAP callback. Start registers
 * an IAPService with the static IAP front and then initializes that service with this object as
 * listener. OnGUI draws nothing until the service reports initialized, and each button press goes
 * through IAP.PurchaseProduct.
 */
using UnityEngine;

namespace Telvelix
{
    public class TelvelixIAPTestBehaviour : MonoBehaviour, IIAPServiceListener
    {
        void Start()
        {
            IAPService iapService = new IAPService();
            
            // initialize IAP with IAPService.
            IAP.Init(iapService); 
            
            // take the service and initialize it
            iapService.Init(this);
        }

        public void OnGUI()
        {
            if (!IAP.IsServiceInitialized())
            {
                return;
            }

            var metadatas = IAP.GetProductMetadata();


            int position = 0;
            // Buttons are sized as if there were at least five: with a screen 600 high and three
            // products, 600 / (5 × 1.2) gives 100, and each following button moves down ceil(120)
            // = 120.
            var buttonHeight = Mathf.FloorToInt(Screen.height / (Mathf.Max(5, metadatas.Count) * 1.2f));
            
            for (int i = 0; i < metadatas.Count; i++)
            {
                var metadata = metadatas[i];
                var selIAPProduct = metadata.productData;

                string productTitleAndPrice = "Buy " + selIAPProduct.id + ": " + metadata.GetLocalizedPriceString();

                if (GUI.Button(new Rect(0, position, 600, buttonHeight), productTitleAndPrice))
                {
                    IAP.PurchaseProduct(selIAPProduct.id);
                }

                position += Mathf.CeilToInt(buttonHeight * 1.20f);
            }
        }

        public void InitializationFailed(IAPInitFailure error)
        {
            Debug.Log("Failed init with error " + error);
        }

        public void InitializationSucceeded()
        {
            Debug.Log("Init success");
        }

        public void PurchaseFailed(IAPProductMetadata product, IAPPurchaseFailure reason)
        {
            Debug.Log("Purchase failed " + reason);
        }

        public void PurchaseSucceeded(string productID)
        {
            Debug.Log("Purchase success");
        }

        public void PurchaseRestoreComplete(bool success)
        {
            Debug.Log("restore complete " + success);
        }
    }
}

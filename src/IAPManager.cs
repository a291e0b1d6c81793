using System;
using UnityEngine;
using UnityEngine.Purchasing;

    // Deriving the Purchaser class from IStoreListener enables it to receive messages from Unity Purchasing.
    public class IAPManager : MonoBehaviour, IStoreListener
    {
        public static string PRODUCT_REMOVE_ADS = "remove_ads";

        private static IStoreController m_StoreController;          // The Unity Purchasing system.
        private static IExtensionProvider m_StoreExtensionProvider; // The store-specific Purchasing subsystems.
        public static IAPManager Instance { get; set; }



        void Awake()
        {
          
            Instance = this;
        }



        void Start()
        {
            // If we haven't set up the Unity Purchasing reference
            if (m_StoreController == null)
            {
                // Begin to configure our connection to Purchasing
                InitializePurchasing();
            }

        }


        /// <summary>
        ///  Iniciar el proceso de compra
        /// </summary>
        public void InitializePurchasing()
        {
            // If we have already connected to Purchasing ...
            if (IsInitialized())
            {
                // ... we are done here.
                return;
            }

            var builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
           
            // AGREGAR LOS PRODUCTOS /////////////////////////////////////////////////////////////
            
                                 builder.AddProduct(PRODUCT_REMOVE_ADS, ProductType.NonConsumable);
            
           
            ////////////////////////////////////////////////////////////
            
            UnityPurchasing.Initialize(this, builder);
        }


        private bool IsInitialized()
        {
          
            return m_StoreController != null && m_StoreExtensionProvider != null;
        }


        public void BuyRemoveAds()
        {
            BuyProductID(PRODUCT_REMOVE_ADS);
        }


        void BuyProductID(string productId)
        {

            // Si Purchasing está inicializado...
            if (IsInitialized())
            {
                // ... busca el producto particular que usan con su ID particular
                Product product = m_StoreController.products.WithID(productId);
                
                // Si el producto existe y está disponible para ser comprado...
                if (product != null && product.availableToPurchase)
                {
                    Debug.Log(string.Format("Purchasing product asychronously: '{0}'", product.definition.id));
                    // ... Se inicia la compra
                    m_StoreController.InitiatePurchase(product);
                }
                // De otro modo ...
                else
                {
                    Debug.Log("BuyProductID: FAIL. Not purchasing product, either is not found or is not available for purchase");
                }
            }
            // De otro modo ...
            else
            {
                Debug.Log("BuyProductID FAIL. Not initialized.");
           
            }
        }
        // Cuando se inicializa con exito si pasa esto:
        public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
        {
            Debug.Log("OnInitialized: PASS");
            m_StoreController = controller;
            m_StoreExtensionProvider = extensions;
        }
        // Cuando falla la inicializacion : 
        public void OnInitializeFailed(InitializationFailureReason error)
        {
            Debug.Log("OnInitializeFailed InitializationFailureReason:" + error);
        }

        // Cuando se completa el Proceso : 
        public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
        {

           
            if (String.Equals(args.purchasedProduct.definition.id, PRODUCT_REMOVE_ADS, StringComparison.Ordinal))
            {
                Debug.Log("You've just bought REMOVE ADS");
                PlayerPrefs.SetInt("RemoveAds", 1);
                PlayerPrefs.SetInt("Skin5", 1);
                PlayerPrefs.SetInt("Skin6", 1);
                PlayerPrefs.SetInt("Skin7", 1);
                PlayerPrefs.SetInt("Skin8", 1);
                PlayerPrefs.SetInt("Skin9", 1);
                PlayerPrefs.SetInt("Skin10", 1);
                PlayerPrefs.SetInt("Skin11", 1);
                PlayerPrefs.SetInt("Skin13", 1);
                PlayerPrefs.SetInt("Skin14", 1);
                PlayerPrefs.SetInt("Skin15", 1);
                PlayerPrefs.SetInt("Skin16", 1);
                PlayerPrefs.SetInt("Skin17", 1);
                PlayerPrefs.SetInt("Skin18", 1);
                PlayerPrefs.SetInt("Skin19", 1);
                PlayerPrefs.SetInt("Skin20", 1);
                PlayerPrefs.SetInt("Skin21", 1);
                PlayerPrefs.SetInt("Skin22", 1);               
            }           
                      
            else
            {
                Debug.Log(string.Format("ProcessPurchase: FAIL. Unrecognized product: '{0}'", args.purchasedProduct.definition.id));

            }

            // Return a flag indicating whether this product has completely been received, or if the application needs 
            // to be reminded of this purchase at next app launch. Use PurchaseProcessingResult.Pending when still 
            // saving purchased products to the cloud, and when that save is delayed. 
            return PurchaseProcessingResult.Complete;
        }

        public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
        {
            // FALLO LA COMPRA
            Debug.Log(string.Format("OnPurchaseFailed: FAIL. Product: '{0}', PurchaseFailureReason: {1}", product.definition.storeSpecificId, failureReason));
        }






        public bool IsPurchased(string productID)
        {
            Product product = m_StoreController.products.WithID(productID);
            if (product != null && product.hasReceipt)
            {
                return true;
            }
            else { return false; }
        }

    }

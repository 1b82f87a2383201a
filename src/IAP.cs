using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases of the shop. Sits on the shop's object next to UI_ShopList, buys the cash
/// products through the store, and hands a completed purchase to UI_ShopList's Buy_Complete
/// methods. A product id is "shop_" followed by the shop row index, e.g. "shop_130001".
/// </summary>
public class IAP : MonoBehaviour, IStoreListener
{
    private const string ProductPrefix = "shop_";

    // 현금 상품: event packages, packages and rubies (130000 is the ad ruby, not sold here).
    private static readonly int[] m_Products = { 110000, 110001, 110002, 110003, 120000, 120001, 120002, 120003,
        130001, 130002, 130003, 130004, 130005 };

    private IStoreController m_StoreController;
    private IExtensionProvider m_StoreExtension;

    void Start()
    {
        Initialize_Store();
    }

    public static string ProductId(int item_index)
    {
        return ProductPrefix + item_index.ToString();
    }

    private bool IsInitialized()
    {
        return m_StoreController != null && m_StoreExtension != null;
    }

    // 스토어 초기화
    private void Initialize_Store()
    {
        if (IsInitialized())
        {
            return;
        }

        ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());

        foreach (int index in m_Products)
        {
            builder.AddProduct(ProductId(index), ProductType.Consumable);
        }

        UnityPurchasing.Initialize(this, builder);
    }

    // 이벤트 패키지 (Buy_Complete_01_Event_Package)
    public void Buy_Package_Costume(int item_index)
    {
        Buy_Product(item_index);
    }

    // 패키지 (Buy_Complete_02_Package)
    public void Buy_Package_Item(int item_index)
    {
        Buy_Product(item_index);
    }

    // 루비 (Buy_Complete_03_Ruby)
    public void Buy_Cash_Ruby(int item_index)
    {
        Buy_Product(item_index);
    }

    private void Buy_Product(int item_index)
    {
        // Start may not have run yet when the shop was opened in this frame.
        if (!IsInitialized())
        {
            Initialize_Store();
        }

        if (!IsInitialized())
        {
            Debug.Log("IAP: store not initialized, product " + ProductId(item_index));
            UI_Notice.instance.Open_Notice_Popup("구매에 실패했습니다");
            return;
        }

        Product product = m_StoreController.products.WithID(ProductId(item_index));
        if (product == null)
        {
            Debug.Log("IAP: unknown product " + ProductId(item_index));
            UI_Notice.instance.Open_Notice_Popup("구매에 실패했습니다");
            return;
        }

        m_StoreController.InitiatePurchase(product.definition.id);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        m_StoreController = controller;
        m_StoreExtension = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("IAP: store initialize failed: " + error);
    }

    /// <summary>
    /// A paid purchase: the shop index is read back from the product id and routed by range, below
    /// 120000 an event package, 12xxxx a package, 13xxxx rubies.
    /// </summary>
    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        int item_index;
        if (!id.StartsWith(ProductPrefix) || !int.TryParse(id.Substring(ProductPrefix.Length), out item_index))
        {
            Debug.Log("IAP: unknown product purchased " + id);
            return PurchaseProcessingResult.Complete;
        }

        UI_ShopList shop = GetComponent<UI_ShopList>();
        if (item_index < 120000)
        {
            shop.Buy_Complete_01_Event_Package(item_index);
        }
        else if (item_index < 130000)
        {
            shop.Buy_Complete_02_Package(item_index);
        }
        else if (item_index < 140000)
        {
            shop.Buy_Complete_03_Ruby(item_index);
        }
        else
        {
            Debug.Log("IAP: no receiver for product " + id);
        }

        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason reason)
    {
        string id = product != null ? product.definition.id : "(none)";
        Debug.Log("IAP: purchase failed " + id + ": " + reason);
        UI_Notice.instance.Open_Notice_Popup("구매에 실패했습니다");
    }
}

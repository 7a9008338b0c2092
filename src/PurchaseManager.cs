using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// In-app purchases through Unity IAP. It sits on the shop screen, which sets success and failed
/// just before each purchase; a bought or restored ad removal is also recorded in GameSave.
/// </summary>
public class PurchaseManager : MonoBehaviour, IStoreListener
{
    // The store is shared by every instance and set up only once.
    private static IStoreController storeController;
    private static IExtensionProvider storeExtensions;

    /// <summary>
    /// 购买成功回调，参数为商品id
    /// </summary>
    internal GameEvent<string> success;

    /// <summary>
    /// 购买失败回调
    /// </summary>
    internal GameEvent failed;

    /// <summary>
    /// True once the store has finished initialising; purchases are possible only then.
    /// </summary>
    public static bool InternetAvailable
    {
        get
        {
            return storeController != null && storeExtensions != null;
        }
    }

    void Awake()
    {
        if (!InternetAvailable)
        {
            ConfigurationBuilder builder = ConfigurationBuilder.Instance(StandardPurchasingModule.Instance());
            builder.AddProduct(UI_Shop.reMoveAD, ProductType.NonConsumable);
            UnityPurchasing.Initialize(this, builder);
        }
    }

    /// <summary>
    /// 购买商品
    /// </summary>
    /// <param name="productId">商品id</param>
    public void OnPurchaseClicked(string productId)
    {
        if (InternetAvailable)
        {
            storeController.InitiatePurchase(productId);
        }
        else
        {
            Debug.Log("购买失败: 商店未初始化");
            if (failed != null)
            {
                failed();
            }
        }
    }

    /// <summary>
    /// 恢复购买，恢复的商品通过ProcessPurchase返回
    /// </summary>
    public void OnRestore()
    {
        if (InternetAvailable)
        {
            storeExtensions.GetExtension<IAppleExtensions>().RestoreTransactions(OnRestoreFinished);
        }
        else
        {
            Debug.Log("恢复购买失败: 商店未初始化");
        }
    }

    void OnRestoreFinished(bool result)
    {
        Debug.Log("恢复购买结束: " + result);
    }

    public void OnInitialized(IStoreController controller, IExtensionProvider extensions)
    {
        Debug.Log("商店初始化成功");
        storeController = controller;
        storeExtensions = extensions;
    }

    public void OnInitializeFailed(InitializationFailureReason error)
    {
        Debug.Log("商店初始化失败: " + error);
    }

    public PurchaseProcessingResult ProcessPurchase(PurchaseEventArgs args)
    {
        string id = args.purchasedProduct.definition.id;
        Debug.Log("购买成功: " + id);
        if (id == UI_Shop.reMoveAD)
        {
            GameSave.Instance.IsRemoveAD = true;
        }
        if (success != null)
        {
            success(id);
        }
        return PurchaseProcessingResult.Complete;
    }

    public void OnPurchaseFailed(Product product, PurchaseFailureReason failureReason)
    {
        Debug.Log("购买失败: " + failureReason);
        if (failed != null)
        {
            failed();
        }
    }
}

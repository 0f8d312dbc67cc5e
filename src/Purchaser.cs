using UnityEngine;
using UnityEngine.Purchasing;

/// <summary>
/// Buys the Dollar-priced weapons through the store; it sits on the object named "IAP".
/// backTrans must be set before BuyConsumable, as WeaponMenu does.
/// </summary>
public class Purchaser : MonoBehaviour, IStoreListener
{
	public Transform backTrans;

	private IStoreController storeController;

	void Start ()
	{
		ConfigurationBuilder builder = ConfigurationBuilder.Instance (StandardPurchasingModule.Instance ());
		builder.AddProduct ("wp_1", ProductType.Consumable);
		builder.AddProduct ("wp_2", ProductType.Consumable);
		builder.AddProduct ("wp_3", ProductType.Consumable);
		builder.AddProduct ("wp_4", ProductType.Consumable);
		UnityPurchasing.Initialize (this, builder);
	}

	public void BuyConsumable (string productId)
	{
		if (storeController == null) {
			Debug.Log ("BuyConsumable FAIL. Store not initialized: " + productId);
			return;
		}
		storeController.InitiatePurchase (productId);
	}

	public void OnInitialized (IStoreController controller, IExtensionProvider extensions)
	{
		storeController = controller;
	}

	public void OnInitializeFailed (InitializationFailureReason error)
	{
		Debug.Log (string.Format ("Store not initialized: reason {0}", error));
	}

	/// <summary>
	/// Gives the paid weapon, with WeaponMenu's product mapping, and asks the menu to redraw it.
	/// </summary>
	public PurchaseProcessingResult ProcessPurchase (PurchaseEventArgs e)
	{
		EquipWuqiTypeEnum type;
		switch (e.purchasedProduct.definition.id) {
		case "wp_1":
			type = EquipWuqiTypeEnum.v_ak47gold;
			break;
		case "wp_2":
			type = EquipWuqiTypeEnum.v_thompson;
			break;
		case "wp_3":
			type = EquipWuqiTypeEnum.v_m60g;
			break;
		case "wp_4":
			type = EquipWuqiTypeEnum.v_mg36g;
			break;
		default:
			return PurchaseProcessingResult.Complete;
		}
		WeaponDataManager.shareInstance.BuyWeapon (type);
		backTrans.SendMessage ("RefreshEntity", type.ToString (), SendMessageOptions.DontRequireReceiver);
		return PurchaseProcessingResult.Complete;
	}

	public void OnPurchaseFailed (Product product, PurchaseFailureReason reason)
	{
		Debug.Log (string.Format ("Purchase refused: product {0}, reason {1}", product.definition.id, reason));
	}
}

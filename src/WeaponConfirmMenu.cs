using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

/// <summary>
/// Prompt shown by WeaponMenu when money is short; priceTypeStr ("Gold" or "Diamond") and
/// priceStr (the amount) must be set before Start runs.
/// </summary>
public class WeaponConfirmMenu : MonoBehaviour
{
	public string priceTypeStr;
	public string priceStr;

	void Start ()
	{
		Text chargeText = transform.Find ("ChargePage/Text").GetComponent<Text> ();
		chargeText.text = string.Format ("You don't have enough {0} !", priceTypeStr.ToLower ());
		// The currency name is also the sprite name under Resources/MenuPic.
		Image priceType = transform.Find ("ChargePage/PriceType").GetComponent<Image> ();
		priceType.overrideSprite = Resources.Load ("MenuPic/" + priceTypeStr, typeof(Sprite)) as Sprite;
		Text price = transform.Find ("ChargePage/Price").GetComponent<Text> ();
		price.text = priceStr;

		Button buyBtn = transform.Find ("ChargePage/BuyBtn").GetComponent<Button> ();
		Button cancelBtn = transform.Find ("ChargePage/CancelBtn").GetComponent<Button> ();
		EventTriggerListener.Get (buyBtn.gameObject).onClick = OnChargeClick;
		EventTriggerListener.Get (cancelBtn.gameObject).onClick = OnCancelClick;
	}

	void OnChargeClick (GameObject go)
	{
		SceneManager.LoadScene ("ShopSence");
	}

	void OnCancelClick (GameObject go)
	{
		cf_Utility.Destroy (gameObject);
	}
}

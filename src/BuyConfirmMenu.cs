/*
 * Shows a "not enough currency" prompt built from a comma-separated string, then either sends the
 * player to the bank or closes itself. Start parses decreaseStr, fills in the message, icon and
 * price, and wires the two buttons. Each handler acts only when the sender is its own button, and
 * both end by destroying the menu's GameObject.
 */
using UnityEngine;
using DG.Tweening;
using UnityEngine.UI;

public class BuyConfirmMenu : MonoBehaviour
{
	/// <summary>
	/// Expected as "Type,Price", for example "Gold,50": "Gold" picks the MenuPic/Gold sprite and
	/// becomes "gold" in the message, and "50" is shown as the price. With no comma, datas[1]
	/// throws IndexOutOfRangeException.
	/// </summary>
	public string decreaseStr;

	private Text chargeText;
	private Image priceType;
	private Text price;

	private Button buyBtn;
	private Button cancelBtn;
	void Start ()
	{
		string[] datas = decreaseStr.Split (char.Parse (","));
		chargeText = transform.Find ("ChargePage/Text").GetComponent<Text> ();
		chargeText.text = string.Format ("You don't have enough {0} !", datas [0].ToLower ());
		priceType = transform.Find ("ChargePage/PriceType").GetComponent<Image> ();
		priceType.overrideSprite = Resources.Load ("MenuPic/" + datas [0], typeof(Sprite)) as Sprite;
		price = transform.Find ("ChargePage/Price").GetComponent<Text> ();
		price.text = datas [1];

		buyBtn = transform.Find ("ChargePage/BuyBtn").GetComponent<Button> ();
		cancelBtn = transform.Find ("ChargePage/CancelBtn").GetComponent<Button> ();
		EventTriggerListener.Get (buyBtn.gameObject).onClick = OnChargeClick;
		// Cancel fires on pointer release (onUp), while Buy fires on onClick.
		EventTriggerListener.Get (cancelBtn.gameObject).onUp = OnCancelClick;

	}

	void Update ()
	{
	
	}

	void OnCancelClick (GameObject go)
	{
		if (go == cancelBtn.gameObject) {
			cf_Utility.Destroy (gameObject);
		}
	}

	void OnChargeClick (GameObject go)
	{
		if (go == buyBtn.gameObject) {
			// DontRequireReceiver means no error is raised when nothing under the root handles
			// SetBankActive.
			transform.root.SendMessage ("SetBankActive", SendMessageOptions.DontRequireReceiver);
			cf_Utility.Destroy (gameObject);
		}
	}
}

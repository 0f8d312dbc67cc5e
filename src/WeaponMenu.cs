/*
 * Runs a weapon shop screen. Start caches UI elements by path, wires four buttons through
 * EventTriggerListener and shows v_bmp5 first. RefreshEntity is the central step: it rebuilds the
 * list's lock and equip badges, refreshes currency text, and fills the detail panel, stat bars,
 * price and buy/upgrade/equip buttons for the selected weapon. The buy and upgrade handlers read
 * back the price text, priceStr and equipType that RefreshEntity left, so it must have run for the
 * current selection. When funds are short they open a confirm panel instead of spending.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System.Collections.Generic;

public class WeaponMenu : MonoBehaviour {
    public Transform weaponList;
    private GameObject iap;
    private Button backBtn;
    private Text goldText;
    private Text diamondText;
    private Image weaponShow;
    private EquipWuqiTypeEnum equipType;
    private Text wpname;
    private Text sumline;
    private Image danrong;
    private Image zhunxin;
    private Image shesu;
    private Image huoli;
    private Button buyBtn;
    private GameObject upgradePanel;
    private Button upgradeBtn;
    private Button equipBtn;
    /// <summary>
    /// Layout spot of the equip button, restored when a weapon below max level is shown after a
    /// maxed one moved the button.
    /// </summary>
    Vector3 equipPosition;
    private Image priceType;
    private Text price;
    /// <summary>
    /// Currency tag for the shown price, set by RefreshEntity: the first field of the weapon's
    /// price for unowned weapons, or "Gold" for upgrades. OnBuyClick branches on it.
    /// </summary>
    private string priceStr;
    public GameObject confirmPanel;

    public Sprite goldpf;
    public Sprite diamondpf;
    public Sprite dollarpf;
    public Sprite yuanpf;
   
    private UserInfoDataEntity _userInfoDataEntity;
    /// <summary>
    /// Keyed by weapon type; a type with no entry makes the indexer throw KeyNotFoundException.
    /// </summary>
    private Dictionary<EquipWuqiTypeEnum, WeaponEntity> _weaponEntityList;

    void Start() {
        iap = GameObject.Find("IAP");
        _userInfoDataEntity = UserInfoDataManager.sharedInstance.Load();
        _weaponEntityList = WeaponDataManager.shareInstance.Load();
        backBtn = transform.Find("Banner/BackBtn").GetComponent<Button>();
        goldText = transform.Find("Banner/Gold/Text").GetComponent<Text>();
        diamondText = transform.Find("Banner/Diamond/Text").GetComponent<Text>();
        weaponShow = transform.Find("Backgound/WeaponShow").GetComponent<Image>();
       
        wpname = transform.Find("Backgound/WeaponEntity/Name").GetComponent<Text>();
        sumline = transform.Find("Backgound/WeaponEntity/Sumline").GetComponent<Text>();
        danrong = transform.Find("Backgound/WeaponEntity/Danrong/Level").GetComponent<Image>();
        zhunxin = transform.Find("Backgound/WeaponEntity/Zhunxin/Level").GetComponent<Image>();
        shesu = transform.Find("Backgound/WeaponEntity/Shesu/Level").GetComponent<Image>();
        huoli = transform.Find("Backgound/WeaponEntity/Huoli/Level").GetComponent<Image>();

        buyBtn = transform.Find("Backgound/WeaponEntity/BuyBtn").GetComponent<Button>();
        upgradePanel = transform.Find("Backgound/WeaponEntity/UpPanel").gameObject;
        upgradeBtn = transform.Find("Backgound/WeaponEntity/UpPanel/UpgradeBtn").GetComponent<Button>();
        equipBtn = transform.Find("Backgound/WeaponEntity/UpPanel/EquipBtn").GetComponent<Button>();
        // Captured before any refresh can move the button, so it holds the original layout
        // position.
        equipPosition = equipBtn.transform.position;
        priceType = transform.Find("Backgound/WeaponEntity/PriceType").GetComponent<Image>();
        price = transform.Find("Backgound/WeaponEntity/PriceType/Price").GetComponent<Text>();


        EventTriggerListener.Get(backBtn.gameObject).onClick = OnBackClick;
        EventTriggerListener.Get(buyBtn.gameObject).onClick = OnBuyClick;
        EventTriggerListener.Get(upgradeBtn.gameObject).onClick = OnUpgradeClick;
        EventTriggerListener.Get(equipBtn.gameObject).onClick = OnEquipClick;

        // This call also runs initWeaponBtn, which hooks each list button's click handler.
        RefreshEntity("v_bmp5");
    }

    void Update() {
        if (Application.platform == RuntimePlatform.Android) {
            
            if (Input.GetKeyDown(KeyCode.Escape)) {
                // The Android back key returns to the main scene, like the back button.
                SceneManager.LoadScene("MainSence");
            }
        }
    }

    public void initWeaponBtn() {
        foreach (Transform item in weaponList) {
            Transform lockTrans = cf_Utility.GetTransformByNameInChildren(item, "LockPic");
            Transform equipTrans = cf_Utility.GetTransformByNameInChildren(item, "EquipPic");
            // Each child of weaponList must be named exactly after an EquipWuqiTypeEnum value; any
            // other name makes Enum.Parse throw. Badges are hidden by zero scale rather than
            // deactivation.
            EquipWuqiTypeEnum type = (EquipWuqiTypeEnum)System.Enum.Parse(typeof(EquipWuqiTypeEnum), item.name);
            if (_weaponEntityList[type].IsOwn) {
                lockTrans.localScale = Vector3.zero;
            } else {
                lockTrans.localScale = Vector3.one;
            }
            // Compares names as strings, so the equip badge shows only on the child named after
            // the equipped type.
            if (_userInfoDataEntity.EquipWuqi.ToString() != item.name) {
                equipTrans.localScale = Vector3.zero;
            } else {
                equipTrans.localScale = Vector3.one;
            }
            Button btn = item.GetComponent<Button>();
            // Assigned with =, so calling this on every refresh leaves one handler per button.
            EventTriggerListener.Get(btn.gameObject).onClick = OnWeaponClick;
        }
    }

    void OnBuyClick(GameObject go) {
        if (go == buyBtn.gameObject) {

            // Real-money purchases go to the Purchaser on the IAP object with a product id per
            // weapon; a weapon not mapped here sends nothing. This branch doesn't mark the weapon
            // owned itself.
            if (priceStr == "Dollar") {//直接购买
                Purchaser purchaser = iap.GetComponent<Purchaser>();
                purchaser.backTrans = transform.root;
                if (equipType == EquipWuqiTypeEnum.v_ak47gold) {
                    purchaser.BuyConsumable("wp_1");
                }
                if (equipType == EquipWuqiTypeEnum.v_thompson) {
                    purchaser.BuyConsumable("wp_2");
                }
                if (equipType == EquipWuqiTypeEnum.v_m60g) {
                    purchaser.BuyConsumable("wp_3");
                }
                if (equipType == EquipWuqiTypeEnum.v_mg36g) {
                    purchaser.BuyConsumable("wp_4");
                }
            } else if (priceStr == "Gold") {
                // price.text holds what RefreshEntity wrote, e.g. 3000 from a "Gold|3000" price;
                // non-numeric text makes int.Parse throw.
                if (_userInfoDataEntity.Gold < int.Parse(price.text)) {
                    // Short on funds: open the confirm panel, passing currency and amount as
                    // strings.
                    GameObject obj = cf_Utility.Instantiate(confirmPanel) as GameObject;
                    obj.transform.SetParent(transform);
                    obj.transform.localScale = Vector3.one;
                    WeaponConfirmMenu menu = obj.GetComponent<WeaponConfirmMenu>();
                    menu.priceTypeStr = priceStr;
                    menu.priceStr = price.text;
                } else {
                    // Marks the weapon owned, deducts, then refreshes so the panel switches to the
                    // upgrade view.
                    WeaponDataManager.shareInstance.BuyWeapon(equipType);
                    UserInfoDataManager.sharedInstance.DecreaseGold(int.Parse(price.text));
                    RefreshEntity(equipType.ToString());
                }
            } else if (priceStr == "Diamond") {
                if (_userInfoDataEntity.Diamond < int.Parse(price.text)) {
                    GameObject obj = cf_Utility.Instantiate(confirmPanel) as GameObject;
                    obj.transform.SetParent(transform);
                    obj.transform.localScale = Vector3.one;
                    WeaponConfirmMenu menu = obj.GetComponent<WeaponConfirmMenu>();
                    menu.priceTypeStr = priceStr;
                    menu.priceStr = price.text;
                } else {
                    WeaponDataManager.shareInstance.BuyWeapon(equipType);
                    UserInfoDataManager.sharedInstance.DecreaseDiamond(int.Parse(price.text));
                    RefreshEntity(equipType.ToString());
                }
            } else {
                // A "Yuan" price also ends up here.
                Debug.Log("Monney error");
            }
        }
    }

    void OnUpgradeClick(GameObject go) {
        if (go == upgradeBtn.gameObject) {
            // Upgrades are always paid in gold; RefreshEntity set this text to 6000 - Dianshu *
            // 1000.
            int p = int.Parse(price.text);
            if (_userInfoDataEntity.Gold < p) {
                GameObject obj = cf_Utility.Instantiate(confirmPanel) as GameObject;
                obj.transform.SetParent(transform);
                obj.transform.localScale = Vector3.one;
                WeaponConfirmMenu menu = obj.GetComponent<WeaponConfirmMenu>();
                menu.priceTypeStr = priceStr;
                menu.priceStr = price.text;
            } else {
                // Levels up before deducting; the refresh then computes the next cost.
                WeaponDataManager.shareInstance.Levelup(equipType);
                UserInfoDataManager.sharedInstance.DecreaseGold(p);
                RefreshEntity(equipType.ToString());
            }
        }
    }

    void OnEquipClick(GameObject go) {
        if (go == equipBtn.gameObject) {
            // Saves the choice, then refreshes so the equip button hides for the now-equipped
            // weapon.
            UserInfoDataManager.sharedInstance.ReplaceWeapon(equipType);
            RefreshEntity(equipType.ToString());
            initWeaponBtn();
        }
    }

    void OnBackClick(GameObject go) {
        SceneManager.LoadScene("MainSence");
    }

    void OnWeaponClick(GameObject go) {
        RefreshEntity(go.name);
    }

    /// <summary>
    /// weaponStr must be an EquipWuqiTypeEnum name; it also keys the weapon data and the sprite
    /// loaded from WeaponShow/.
    /// </summary>
    public void RefreshEntity(string weaponStr) {
        initWeaponBtn();
        goldText.text = _userInfoDataEntity.Gold.ToString();
        diamondText.text = _userInfoDataEntity.Diamond.ToString();




        EquipWuqiTypeEnum type = (EquipWuqiTypeEnum)System.Enum.Parse(typeof(EquipWuqiTypeEnum), weaponStr);
        equipType = type;
        WeaponEntity entity = _weaponEntityList[type];
        WeaponLevelEntity levelEntity = entity.LevelEntity;

        weaponShow.overrideSprite = Resources.Load("WeaponShow/" + weaponStr, typeof(Sprite)) as Sprite;
        wpname.text = entity.name + ":";
        sumline.text = entity.sumbine;
        // Stats map a 0–10 value to bar fill: a Danrong of 7 fills 0.7.
        danrong.fillAmount = levelEntity.Danrong / 10f;
        zhunxin.fillAmount = levelEntity.Zhunxin / 10f;
        shesu.fillAmount = levelEntity.Shesu / 10f;
        huoli.fillAmount = levelEntity.Huoli / 10f;

        if (entity.IsOwn) {
            upgradePanel.gameObject.SetActive(true);
            buyBtn.gameObject.SetActive(false);
            // Decides from freshly loaded user data, not the cached entity, whether this weapon is
            // already equipped.
            if (UserInfoDataManager.sharedInstance.Load().EquipWuqi == type) {
                equipBtn.gameObject.SetActive(false);
            } else {
                equipBtn.gameObject.SetActive(true);
            }


            // At Dianshu 0 the price is hidden, the equip button takes the upgrade button's place
            // and upgrade is hidden.
            if (levelEntity.Dianshu == 0)//满级
            {
                priceType.gameObject.SetActive(false);
                equipBtn.transform.position = upgradeBtn.transform.position;
                upgradeBtn.gameObject.SetActive(false);

            } else {
                // Restores the equip button in case a maxed weapon moved it earlier.
                equipBtn.transform.position = equipPosition;
                priceType.gameObject.SetActive(true);
                priceStr = "Gold";
                priceType.sprite = goldpf;
                // Cost rises as Dianshu drops: Dianshu 5 gives 1000, Dianshu 2 gives 4000.
                price.text = (6000 - levelEntity.Dianshu * 1000).ToString();
                upgradeBtn.gameObject.SetActive(true);
            }

        } else {
            buyBtn.gameObject.SetActive(true);
            upgradePanel.gameObject.SetActive(false);
            if (entity.price != null) {
                priceType.gameObject.SetActive(true);
                // price is "Currency|Amount", e.g. "Diamond|50" gives priceStr Diamond and shown
                // amount 50; with no "|", data[1] throws IndexOutOfRangeException.
                string[] data = entity.price.Split(char.Parse("|"));


                priceStr = data[0];
                if (priceStr == "Gold") {
                    priceType.sprite = goldpf;
                } else if (priceStr == "Diamond") {
                    priceType.sprite = diamondpf;
                } else if (priceStr == "Dollar") {
                    priceType.sprite = dollarpf;
                } else if (priceStr == "Yuan") {
                    priceType.sprite = yuanpf;
                } else {
                    Debug.Log("Money error");
                }

                price.text = data[1];
                buyBtn.gameObject.SetActive(true);
            } else {
                // With no price the weapon can't be bought here, so both the price and the buy
                // button are hidden.
                priceType.gameObject.SetActive(false);
                buyBtn.gameObject.SetActive(false);
            }
        }
    }
}

/*
 * Runs the shop screen. Start loads the saved player data, shows its gold and diamond totals in
 * the banner, and wires a back button and three tab buttons. Each tab shows one of bankRect,
 * itemRect or boostRect and hides the other two, and the bank tab is shown first. The back button
 * and, on Android, the Escape key both load the MainSence scene.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using LitJson;
using Stores;
using DG.Tweening;
using UnityEngine.Purchasing;



public class ShopMenu : MonoBehaviour
{
    #region PrivateMember
    private Button backBtn;
    private Text goldText;
    private Text diamondText;




    private Button bankBtn;
    private Button itemBtn;
    private Button boostBtn;
    #endregion
    #region Rect
    public GameObject bankRect;
    public GameObject itemRect;
    public GameObject boostRect;
    #endregion
    /// <summary>
    /// Loaded once in Start; RefreshGold reads this same object, so the banner shows new totals
    /// only if this object has changed.
    /// </summary>
    private UserInfoDataEntity _userInfoDataEntity;
    
   
    #region PublicFunction

    void Start()
    {
        
        _userInfoDataEntity = UserInfoDataManager.sharedInstance.Load();
        backBtn = transform.Find("Banner/BackBtn").GetComponent<Button>();
        goldText = transform.Find("Banner/Gold/Text").GetComponent<Text>();
        diamondText = transform.Find("Banner/Diamond/Text").GetComponent<Text>();
        goldText.text = _userInfoDataEntity.Gold.ToString();
        diamondText.text = _userInfoDataEntity.Diamond.ToString();
        // Plain assignment replaces any handler already set on these listeners.
        EventTriggerListener.Get(backBtn.gameObject).onClick = OnBackClick;
        

        bankBtn = transform.Find("Background/Left/Panel/BankBtn").GetComponent<Button>();
        itemBtn = transform.Find("Background/Left/Panel/ItemBtn").GetComponent<Button>();
        boostBtn = transform.Find("Background/Left/Panel/BoostBtn").GetComponent<Button>();



        EventTriggerListener.Get(bankBtn.gameObject).onClick = OnBankClick;
        EventTriggerListener.Get(itemBtn.gameObject).onClick = OnItemClick;
        EventTriggerListener.Get(boostBtn.gameObject).onClick = OnBoostClick;
        SetBankActive();
    }
    void Update()
    {
        if (Application.platform == RuntimePlatform.Android)
        {
            // On Android the back key leaves the shop like the back button.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                SceneManager.LoadScene("MainSence");
            }
                
        }
    }

    #endregion
    private void OnBackClick(GameObject go)
    {

        SceneManager.LoadScene("MainSence");
    }

    private void OnBankClick(GameObject go)
    {
        // Listener callbacks receive the pressed GameObject, so each tab checks that it came from
        // its own button.
        if (go == bankBtn.gameObject)
        {


            SetBankActive();
        }
    }

    private void OnItemClick(GameObject go)
    {
        if (go == itemBtn.gameObject)
        {

            SetItemActive();
        }
    }

    private void OnBoostClick(GameObject go)
    {
        if (go == boostBtn.gameObject)
        {

            SetBoostActive();
        }
    }
    /// <summary>
    /// Public so the banner can be redrawn after balances change; it rereads _userInfoDataEntity
    /// rather than loading again.
    /// </summary>
    public void RefreshGold()
    {
        goldText.text = _userInfoDataEntity.Gold.ToString();
        diamondText.text = _userInfoDataEntity.Diamond.ToString();
    }
    #region Tabs
    /// <summary>
    /// Public, and also run from Start, which makes the bank tab the default.
    /// </summary>
    public void SetBankActive() {
        bankRect.SetActive(true);
        itemRect.SetActive(false);
        boostRect.SetActive(false);
    }
    private void SetItemActive() {
        bankRect.SetActive(false);
        itemRect.SetActive(true);
        boostRect.SetActive(false);
    }
    private void SetBoostActive() {
        bankRect.SetActive(false);
        itemRect.SetActive(false);
        boostRect.SetActive(true);
    }
    #endregion
}

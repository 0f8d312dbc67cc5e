/*
 * Drives the in-match HUD. It reads the saved player data and wires the fight panel's buttons to
 * the weapon object. It keeps health, armor, ammunition, item counts and a match clock in step
 * with play. Start looks up the UI, runs a spoken 2-1-0 countdown and queues InitGameState, which
 * sets health and attaches the pause, weapon, reload and item handlers. Firing and the crazy item
 * are attached only through EnableFireBtn, and reloads go to the weapon as an OnReload message,
 * with ReloadEnd as the public entry that refills the magazine. Losing all health or reaching 0:00
 * pauses time and spawns the fail panel.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;

public class PlayMenu : MonoBehaviour
{
    public GameObject fightPanel;

    public GameObject pausePanel;
    public GameObject failPanel;

    public GameObject vectoryPanel;

    #region FightPanel

    private Button pauseBtn;
    private Button continueBtn;
    private Button quitBtn;

    /// <summary>
    /// fullHP is the health cap, 100 or 150 with HPAbility 1; currentHP is checked against it and
    /// shown on HPSlider as currentHP / fullHP.
    /// </summary>
    private float fullHP;
    private float currentHP;
    private Slider HPSlider;
    /// <summary>
    /// ACSlider runs from 1 (fresh armor) to 0 (none); hurt drains it, and fullHeroHp and
    /// InitButtonNumber set it back.
    /// </summary>
    private Slider ACSlider;
    private Image hurtImage;

    private Button fireBtn;
    private Button reloadBtn;

    public GameObject machineGun;
    public GameObject grenadePos;
    public GameObject grenade;
    private GameObject weapon;

    private Button blomBtn;
    /// <summary>
    /// Cooldown lengths in seconds; while the matching pressed flag is set, Update drains the
    /// circle's fillAmount by deltaTime / CD each frame.
    /// </summary>
    private float blomCD = 5.0f;
    private bool blomPressed;
    private Image blomCircle;

    private Button medicalBtn;
    private float medicalCD = 15.0f;
    private bool medicalPressed;
    private Image medicalCircle;

    private Button crazyBtn;
    private float crazyCD = 10.0f;
    private bool crazyPressed;
    private Image crazyCircle;

    private Button weaponBtn;
    private Image weaponImage;
    private Text weaponNumber;
    /// <summary>
    /// bullet is the loaded magazine, capped at maxBullet; fullBullet is the reserve, capped at
    /// maxFullBullet; SetBullet shows both as bullet/fullBullet on the weapon button.
    /// </summary>
    public int maxBullet;
    private int bullet;
    private int fullBullet;
    private int maxFullBullet;

    private AudioSource m_audio;
    public AudioClip[] numberClip;
    public AudioClip headshotClip;

    private Image numberImage;
    private Image baotouImage;
    public Texture2D[] numberTx;
    /// <summary>
    /// fen and miao hold the clock shown as 0fen:miao; TimeReduse counts them down, so the first
    /// tick turns 3:01 into 03:00, and MissionComplete subtracts them from 3:00.
    /// </summary>
    private int fen = 3;
    private int miao = 1;
    private Text timeText;

    /// <summary>
    /// Raised by ShowBaotou and handed to the victory panel.
    /// </summary>
    private int headshot;

    #endregion
    private UserInfoDataEntity _userInfoDataEntity;

    private UserAbilityEntity _userAbilityEntity;

    #region PublicFunction
    private void Start()
    {
        // The pause, fail and death paths set timeScale to 0, so it is reset here for the new
        // match.
        Time.timeScale = 1;
        _userInfoDataEntity = UserInfoDataManager.sharedInstance.Load();
        _userAbilityEntity = _userInfoDataEntity.abilityEntity;
        m_audio = GetComponent<AudioSource>();
        #region FightPanel

        pauseBtn = transform.Find("FightPanel/PauseBtn").GetComponent<Button>();

        fireBtn = transform.Find("FightPanel/FireBtn").GetComponent<Button>();
        reloadBtn = transform.Find("FightPanel/ReloadBtn").GetComponent<Button>();

        blomBtn = transform.Find("FightPanel/BlomBtn").GetComponent<Button>();
        blomCircle = cf_Utility.GetTransformByNameInChildren(blomBtn.transform, "Circle").GetComponent<Image>();

        medicalBtn = transform.Find("FightPanel/MedicalBtn").GetComponent<Button>();
        medicalCircle = cf_Utility.GetTransformByNameInChildren(medicalBtn.transform, "Circle").GetComponent<Image>();

        crazyBtn = transform.Find("FightPanel/CrazyBtn").GetComponent<Button>();
        crazyCircle = cf_Utility.GetTransformByNameInChildren(crazyBtn.transform, "Circle").GetComponent<Image>();

        weaponBtn = transform.Find("FightPanel/WeaponBtn").GetComponent<Button>();
        weaponImage = cf_Utility.GetTransformByNameInChildren(weaponBtn.transform,"Image").gameObject.GetComponent<Image>();
        weaponNumber = cf_Utility.GetTransformByNameInChildren(weaponBtn.transform, "Text").gameObject.GetComponent<Text>();
        ACSlider = transform.Find("FightPanel/HPAC/ACSlider").GetComponent<Slider>();
        // Must run after weaponImage, weaponNumber and ACSlider are found, because it writes to
        // all three.
        InitButtonNumber();

        numberImage = transform.Find("FightPanel/Number").GetComponent<Image>();
        baotouImage = transform.Find("FightPanel/BaotouImage").GetComponent<Image>();
        // Zero-duration fades hide the headshot and hurt images at once; ShowBaotou and hurt fade
        // them back in.
        baotouImage.CrossFadeAlpha(0, 0, false);
        hurtImage = transform.Find("FightPanel/HurtImage").GetComponent<Image>();
        hurtImage.CrossFadeAlpha(0, 0, false);
        HPSlider = transform.Find("FightPanel/HPAC/HPSlider").GetComponent<Slider>();
  
        weapon = cf_Utility.GetTransformByNameInChildren(machineGun.transform, "v_", false, true).gameObject;

        timeText = transform.Find("FightPanel/TimeImage/Text").GetComponent<Text>();
        #endregion
        // Starts the countdown at index 2 of numberClip and numberTx. InitGameState is queued for
        // the same 2 seconds, so health and handlers come on about when 0 is shown.
        PlayNumberSound(2);
        cf_Timer.In(2f, InitGameState);
    }

    /// <summary>
    /// Until this runs, fullHP and currentHP are 0 and no button handler is attached.
    /// </summary>
    void InitGameState()
    {
        fullHP = 100;
        // HPAbility 1 raises the cap from 100 to 150, and health starts full.
        if(_userAbilityEntity.HPAbility == 1)
        {
            fullHP = 150;
        }
        currentHP = fullHP;

        // These checks skip buttons that InitButtonNumber passed to cf_Utility.Destroy for an
        // empty stock, since a destroyed Unity object tests false.
        if (medicalBtn)
        {
            EventTriggerListener.Get(medicalBtn.gameObject).onClick += OnMedicalClick;
        }
        if (blomBtn)
        {
            EventTriggerListener.Get(blomBtn.gameObject).onClick += OnBlomClick;
        }
        // Plain assignment replaces any handler already on these listeners, unlike the += used for
        // the item buttons.
        EventTriggerListener.Get(pauseBtn.gameObject).onClick = OnPauseClick;
        EventTriggerListener.Get(weaponBtn.gameObject).onClick = OnWeaponClick;
        EventTriggerListener.Get(reloadBtn.gameObject).onClick = OnReloadClick;
    }

    void Update()
    {
        // On Android the back key acts like the pause button.
        if(Application.platform == RuntimePlatform.Android)
        {
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                Time.timeScale = 0;
                pausePanel.SetActive(true);
            }

        }
        if (blomPressed)
        {
            // With blomCD 5 at 60 frames per second, each frame removes about 0.0033, so the
            // circle empties in about 300 frames; while paused, deltaTime is 0 and the cooldown
            // holds.
            blomCircle.fillAmount -= Time.deltaTime / blomCD;
            // Image clamps fillAmount to 0..1, so the subtraction lands exactly on 0 and this test
            // can fire.
            if (blomCircle.fillAmount == 0)
            {
                blomCircle.fillAmount = 1;
                blomPressed = false;
                Transform tx = cf_Utility.GetTransformByNameInChildren(blomBtn.transform, "Text");
                // The count is read back from the label that DecreaseItemNumber lowered; at 0 the
                // handler stays off and the button no longer works.
                int num = int.Parse(tx.gameObject.GetComponent<Text>().text);
                if(num > 0)
                {
                    EventTriggerListener.Get(blomBtn.gameObject).onClick += OnBlomClick;
                }
            }
        }
        if (medicalPressed)
        {
            // Same cooldown pattern, using medicalCD of 15 seconds.
            medicalCircle.fillAmount -= Time.deltaTime / medicalCD;
            if (medicalCircle.fillAmount == 0)
            {
                medicalCircle.fillAmount = 1;
                medicalPressed = false;
                Transform tx = cf_Utility.GetTransformByNameInChildren(medicalBtn.transform, "Text");
                int num = int.Parse(tx.gameObject.GetComponent<Text>().text);
                if (num > 0)
                {
                    EventTriggerListener.Get(medicalBtn.gameObject).onClick += OnMedicalClick;
                }
            }
        }
        if (crazyPressed)
        {
            // Same cooldown pattern, using crazyCD of 10 seconds.
            crazyCircle.fillAmount -= Time.deltaTime / crazyCD;
            if (crazyCircle.fillAmount == 0)
            {
                crazyCircle.fillAmount = 1;
                crazyPressed = false;
                Transform tx = cf_Utility.GetTransformByNameInChildren(crazyBtn.transform, "Text");
                int num = int.Parse(tx.gameObject.GetComponent<Text>().text);
                if (num > 0)
                {
                    EventTriggerListener.Get(crazyBtn.gameObject).onClick += OnCrazyClick;
                }
            }
        }
        
        
      
    }

    /// <summary>
    /// Called from outside as well as from ReloadEnd; each call adds the fire handlers once more, so
    /// calls must stay paired with DisableFireBtn or a press fires twice.
    /// </summary>
    public void EnableFireBtn()
    {
        EventTriggerListener.Get(fireBtn.gameObject).onDown += OnFireDown;
        EventTriggerListener.Get(fireBtn.gameObject).onUp += OnFireUp;

        // The crazy button is destroyed in InitButtonNumber when its count is 0. During its
        // cooldown or with no items left the handler stays off; Update re-adds it after the
        // cooldown, so it is removed first to be attached once.
        if (crazyBtn && !crazyPressed && _userInfoDataEntity.CrazyNumber > 0)
        {
            EventTriggerListener.Get(crazyBtn.gameObject).onClick -= OnCrazyClick;
            EventTriggerListener.Get(crazyBtn.gameObject).onClick += OnCrazyClick;
        }
    }
    /// <summary>
    /// Also detaches the crazy handler, so the crazy item can't be used while firing is off during
    /// a reload or a grenade throw.
    /// </summary>
    public void DisableFireBtn()
    {
        EventTriggerListener.Get(fireBtn.gameObject).onDown -= OnFireDown;
        EventTriggerListener.Get(fireBtn.gameObject).onUp -= OnFireUp;

        if (crazyBtn)
        {
            EventTriggerListener.Get(crazyBtn.gameObject).onClick -= OnCrazyClick;
        }
    }

    /// <summary>
    /// Adds without removing first, so it must follow a DisableReloadBtn, as the pairing in
    /// ReloadBulletNumber and ReloadEnd keeps it.
    /// </summary>
    public void EnableReloadBtn()
    {
        EventTriggerListener.Get(reloadBtn.gameObject).onClick += OnReloadClick;
    }

    public void DisableReloadBtn()
    {
        EventTriggerListener.Get(reloadBtn.gameObject).onClick -= OnReloadClick;
    }

    private void OnFireDown(GameObject go)
    {
        // Listener callbacks receive the pressed GameObject, so each handler checks that it came
        // from its own button.
        if(go == fireBtn.gameObject)
        {
            // An empty magazine sends nothing; otherwise the current count goes with OnFireReady,
            // and DontRequireReceiver keeps SendMessage silent if the weapon has no such method.
            if(bullet > 0)
            {
                weapon.SendMessage("OnFireReady", bullet, SendMessageOptions.DontRequireReceiver);
            }         
        }
    }

    private void OnFireUp(GameObject go)
    {
        if (go == fireBtn.gameObject)
        {
            weapon.SendMessage("OnFireEnd", SendMessageOptions.DontRequireReceiver);
            // Releasing fire on an empty magazine starts a reload on its own.
            if(bullet == 0)
            {
                ReloadBulletNumber();
            }
        }
    }

    private void OnWeaponClick(GameObject go)
    {
        if(go == weaponBtn.gameObject)
        {
            // With bullet ability 1 ammunition is unlimited, so buying is skipped.
            if(_userAbilityEntity.bullet == 1)
            {
                return;
            }
            // Costs 200 gold and refills the reserve to maxFullBullet; nothing is charged when the
            // reserve is already full. The gold check reads the entity loaded in Start.
            if(_userInfoDataEntity.Gold >= 200)
            {
                if(fullBullet == maxFullBullet)
                {
                    return;
                }
                fullBullet = maxFullBullet;
                SetBullet(bullet, fullBullet);
                // A refill on an empty magazine reloads at once.
                if (bullet == 0)
                {
                    ReloadBulletNumber();
                }
                UserInfoDataManager.sharedInstance.DecreaseGold(200);
            }          
        }
    }

    private void OnReloadClick(GameObject go)
    {
        if (go == reloadBtn.gameObject)
        {
            // A full magazine has nothing to reload.
            if(bullet == maxBullet)
            {
                return;
            }
            ReloadBulletNumber();
        }
    }

    private void OnPauseClick(GameObject go)
    {
        if (go == pauseBtn.gameObject)
        {
            // timeScale 0 freezes the deltaTime-driven cooldowns and stops TimeReduse from
            // counting down.
            Time.timeScale = 0;
            pausePanel.SetActive(true);
        }
    }

    public void OnMedicalClick(GameObject go)
    {
        if (go == medicalBtn.gameObject)
        {
            // Nothing is spent at full health.
            if(currentHP == fullHP)
            {
                return;
            }
            DecreaseItemNumber(go);
            medicalPressed = true;
            UserInfoDataManager.sharedInstance.DecreaseMedical(1);
            // Heals 80, capped: with fullHP 100 and currentHP 50, the 130 is cut to 100 and the
            // slider reads 1.
            currentHP += 80;
            currentHP = currentHP >= fullHP?fullHP:currentHP; 
            HPSlider.value = currentHP / fullHP;

            // Stays detached until the cooldown in Update ends and finds items left.
            EventTriggerListener.Get(medicalBtn.gameObject).onClick -= OnMedicalClick;
        }
    }

    public void OnBlomClick(GameObject go)
    {
        if (go == blomBtn.gameObject)
        {

            // Detached first so a second press can't throw again; DisableFireBtn keeps the weapon
            // from shooting until EnableFireBtn is called.
            EventTriggerListener.Get(blomBtn.gameObject).onClick -= OnBlomClick;
            DecreaseItemNumber(go);
            blomPressed = true;
            DisableFireBtn();
            ThrowBlom();
            UserInfoDataManager.sharedInstance.DecreaseBlom(1);
        }
    }
    private void ThrowBlom()
    {
        // The grenade is parented to machineGun at grenadePos with zero local rotation and given
        // the weapon through BlomBase, and then the weapon is hidden.
        GameObject go = (GameObject)cf_Utility.Instantiate(grenade);
        go.transform.position = grenadePos.transform.position;
        go.transform.SetParent(machineGun.transform);
        go.transform.localEulerAngles = Vector3.zero;
        go.GetComponent<BlomBase>().weapon = weapon;
        weapon.SetActive(false);
    }

    public void OnCrazyClick(GameObject go)
    {
        if (go == crazyBtn.gameObject)
        {
            DecreaseItemNumber(go);
            // The crazy state lasts 5 seconds, until SetCrazyFalse, while the cooldown is 10, so
            // it can't be renewed while active.
            crazyPressed = true;
            weapon.SendMessage("SetCrazyState", true, SendMessageOptions.DontRequireReceiver);
            cf_Timer.In(5f, SetCrazyFalse);
            UserInfoDataManager.sharedInstance.DecreaseCrazy(1);

            EventTriggerListener.Get(crazyBtn.gameObject).onClick -= OnCrazyClick;
        }
    }
    #endregion
    #region PrivateFunction

    private void InitButtonNumber()
    {
        // Loads the weapon icon from Resources under PlayMenu/ named by EquipWuqi; if no sprite is
        // found, overrideSprite is null and the Image shows its own sprite.
        weaponImage.overrideSprite = Resources.Load("PlayMenu/"+ _userInfoDataEntity.EquipWuqi.ToString(), typeof(Sprite)) as Sprite;
        // Buttons with no stock are destroyed instead of shown with 0; the others get their count
        // written to the Text label.
        if (_userInfoDataEntity.BlomNumber == 0)
        {
            cf_Utility.Destroy(blomBtn.gameObject);
        }
        else
        {
            SetItemNumber(blomBtn.gameObject, _userInfoDataEntity.BlomNumber);
        }
        if (_userInfoDataEntity.MedicalNumber == 0)
        {
            cf_Utility.Destroy(medicalBtn.gameObject);
        }
        else
        {
            SetItemNumber(medicalBtn.gameObject, _userInfoDataEntity.MedicalNumber);
        }
        if (_userInfoDataEntity.CrazyNumber == 0)
        {
            cf_Utility.Destroy(crazyBtn.gameObject);
        }
        else
        {
            SetItemNumber(crazyBtn.gameObject, _userInfoDataEntity.CrazyNumber);
        }

        // Armor starts full if any is owned, otherwise empty, so hurt takes the no-armor branch.
        if(_userInfoDataEntity.ACNumber == 0)
        {
            ACSlider.value = 0;
        }
        else
        {
            ACSlider.value = 1;
        }

    }

    private void SetItemNumber(GameObject go,int number)
    {
        // Counts live only as label text; DecreaseItemNumber and Update parse them back, so the
        // label must stay a plain integer or int.Parse throws.
        Transform tx = cf_Utility.GetTransformByNameInChildren(go.transform, "Text");
        tx.gameObject.GetComponent<Text>().text = number.ToString();
    }
    private void DecreaseItemNumber(GameObject go)
    {
        Transform tx = cf_Utility.GetTransformByNameInChildren(go.transform, "Text");
        // A label of "3" becomes "2".
        int num = int.Parse(tx.gameObject.GetComponent<Text>().text) - 1;
        tx.gameObject.GetComponent<Text>().text = num.ToString();
    }

    private void ReloadBulletNumber()
    {
        // With no reserve there is no reload, and firing stays as it is.
        if(fullBullet == 0)
        {
            return;
        }
        DisableFireBtn();
        DisableReloadBtn();
        // Firing and reloading stay off until ReloadEnd is called.
        weapon.SendMessage("OnReload", SendMessageOptions.DontRequireReceiver);
    }

    public void ReloadEnd()
    {
        // With bullet ability 1 the magazine refills without drawing on the reserve.
        if(_userAbilityEntity.bullet == 1)
        {
            bullet = maxBullet;
        }          
        else if (bullet+fullBullet <= maxBullet)
        {
            // The whole reserve fits: maxBullet 30, bullet 5 and fullBullet 20 give 25/0.
            bullet += fullBullet;
            fullBullet = 0;
        }
        else
        {
            // Only the gap moves: bullet 5 and fullBullet 90 give 30/65.
            fullBullet -= (maxBullet - bullet);
            bullet = maxBullet;
        }
        // Re-enables what ReloadBulletNumber disabled.
        SetBullet(bullet,fullBullet);
        EnableFireBtn();
        EnableReloadBtn();
    }

    private void SetBullet(int bt, int fbt)
    {
        string fbtStr = fbt.ToString();
        // Unlimited ammunition shows the reserve as ∞.
        if (_userAbilityEntity.bullet == 1)
        {
            fbtStr = "∞";
        }
        weaponNumber.text = bt + "/" + fbtStr;
    }

    public void ReduseBullet()
    {
        // Called from outside once per shot; only the count and the label change here.
        bullet--;
        SetBullet(bullet, fullBullet);
    }

    private void InitBullet(int bt)
    {
        maxBullet = bt;
        // The reserve starts at three magazines, so bt 30 gives 30/90.
        maxFullBullet = bt * 3;
        bullet = maxBullet;
        fullBullet = maxFullBullet;
        SetBullet(bullet, fullBullet);
    }

    private void PlayNumberSound(int number)
    {
        // Without an AudioSource it returns before scheduling anything, so the countdown image and
        // the clock never start.
        if(m_audio == null)
        {
            return;
        }
        // numberClip and numberTx need an entry at each index from the starting number down to 0.
        m_audio.clip = numberClip[number];
        m_audio.Play();
        numberImage.sprite = Sprite.Create(numberTx[number], new Rect(0, 0, numberTx[number].width, numberTx[number].height), Vector2.zero);
        // At 0 the clock and the removal of the number image are both queued; otherwise the next
        // lower number is queued, giving 2, 1 and 0 one second apart.
        if (number == 0)
        {
            cf_Timer.In(1f, TimeReduse);
            cf_Timer.In(1f, DestoryNumber);
        }
        else
        {
            cf_Timer.In(1f, delegate ()
            {
                PlayNumberSound(number - 1);
            });
        }
    }

    private void TimeReduse()
    {
        // The clock ticks only at normal speed, so it stops while paused; it stops for good at
        // 0:00.
        if(Time.timeScale == 1)
        {
            miao--;
        }
        
        // This is tested before the wrap below, so 1:00 becomes 0:59 rather than ending; 0:00
        // pauses time and shows the fail panel with reason timeout.
        if(fen == 0 && miao == 0)
        {
            Time.timeScale = 0;
            GameObject failgo = (GameObject)cf_Utility.Instantiate(failPanel);
            failgo.transform.SetParent(transform);
            failgo.transform.localScale = Vector3.one;
            failgo.GetComponent<FailMenu>().reason = "timeout";
        }

        // Seconds going below 0 wrap to 59 and take one from fen.
        if (miao == -1)
        {
           
            miao = 59;
            fen--;
          
        }
        string timestr;
        // Seconds under 10 get a leading 0 and minutes always get one, so 2 and 5 show as 02:05.
        if(miao > 9)
        {
            timestr = "0" + fen + ":" + miao;
        }
        else
        {
            timestr = "0" + fen + ":0" + miao;
        }
        timeText.text = timestr;
        // Rescheduling stops at 0:00.
        if (fen > 0 || miao > 0)
        {
            cf_Timer.In(1f, TimeReduse);
        }
    }

    private void DestoryNumber()
    {
        cf_Utility.Destroy(numberImage.gameObject);
    }

    void hurt(int damage)
    {
        // Flashes the hurt overlay fully visible, then fades it out over 1 second.
        hurtImage.CrossFadeAlpha(1, 0, false);
        hurtImage.CrossFadeAlpha(0, 1, false);
        if(ACSlider.value > 0)
        {
            // A full bar means this is the first hit on fresh armor, so one stored armor is spent.
            if(ACSlider.value == 1)
            {
                UserInfoDataManager.sharedInstance.DecreaseAC(1);
            }
            // Armor loses 0.5 to 1.5 times damage / 200, so damage 40 takes 0.1 to 0.3 off the
            // bar.
            float subValue = UnityEngine.Random.Range(0.5f,1.5f) * damage / 200;
            ACSlider.value -= subValue;
            // With armor, health loses 40 to 60% of damage. ACAbility 1 halves that and adds a
            // flat 25%, so damage 40 costs 18 to 22 instead of 16 to 24.
            float hpLoss = damage * UnityEngine.Random.Range(0.4f, 0.6f);
            if(_userAbilityEntity.ACAbility == 1)
            {
                hpLoss = hpLoss / 2;
            }
            currentHP -= hpLoss;
            if(_userAbilityEntity.ACAbility == 1)
            {
                currentHP -= damage * 0.25f;
            }
            
        }
        else
        {
            // With no armor left the full damage comes off health.
            currentHP -= damage;
        }
        HPSlider.value = currentHP / fullHP;
        // Death pauses time and shows the fail panel with reason dead.
        if(currentHP <= 0)
        {
            Time.timeScale = 0;
            GameObject failgo = (GameObject)cf_Utility.Instantiate(failPanel);
            failgo.transform.SetParent(transform);
            failgo.transform.localScale = Vector3.one;
            failgo.GetComponent<FailMenu>().reason = "dead";
        }
    }

    public void MissionComplete(int kills)
    {
        GameObject veg = (GameObject)cf_Utility.Instantiate(vectoryPanel);
        veg.transform.SetParent(transform);
        veg.transform.localScale = Vector3.one;
        VectoryMenu vm = veg.GetComponent<VectoryMenu>();
        // Elapsed time is 3:00 minus the remaining clock. A remaining 1:45 gives 1 and 15, shown
        // as 01:15; a remaining 2:00 gives 0 and 60, turned into 01:00.
        int resultMin = 2 - fen;
        int resultSec = 60 - miao;
        if(resultSec == 60)
        {
            resultMin++;
            resultSec = 0;
        }        

        if (resultSec > 9)
        {
            vm.time = "0" + resultMin + ":" + resultSec;
        }
        else
        {
            vm.time = "0" + resultMin + ":0" + resultSec;
        }
        vm.kill = kills;
        // Kills come from the caller; headshots come from ShowBaotou.
        vm.headshot = headshot;


    }

    public void ShowBaotou()
    {
        baotouImage.CrossFadeAlpha(1, 0, false);
        // The counter rises before the audio check, so headshots count even without an
        // AudioSource.
        headshot++;
        if (m_audio == null)
        {
            return;
        }
        m_audio.clip = headshotClip;
        m_audio.Play();
        baotouImage.CrossFadeAlpha(0, 1, false);
    }
    #endregion

    public void fullHeroHp()
    {
        currentHP = fullHP;
        HPSlider.value = currentHP / fullHP;
        // The armor bar is refilled only while stored armor remains.
        if(_userInfoDataEntity.ACNumber > 0)
        {
            ACSlider.value = 1;
        }
    }

    private void SetCrazyFalse()
    {
        // Queued by OnCrazyClick to run 5 seconds after the crazy state turns on.
        weapon.SendMessage("SetCrazyState", false, SendMessageOptions.DontRequireReceiver);
    }
}

/*
 * Runs one level's zombie waves. Start loads the player's current chapter and level. After that,
 * Update spawns a new wave each time the live-zombie counter reaches zero. Each of the first
 * WaveCount − 1 waves puts one random zombie at every child of positions. The last wave puts a
 * single boss at the first child. The zero after that reports completion to the Canvas and
 * destroys this object. The counter starts at 1 and, in this class, falls only through
 * DeZombieCount, so the first wave waits for the timed call scheduled in Start.
 */
using UnityEngine;
using WellFired;

public class LoadZombie : MonoBehaviour
{
    public GameObject zombieone;
    public GameObject zombietwo;
    public GameObject zombiethree;
    public GameObject zombiefour;
    public GameObject zombieboss;

    public Transform positions;

    private LevelEntity levelEntity;

    /// <summary>
    /// 当前波数
    /// </summary>
    private int waveCount;
    /// <summary>
    /// 活的僵尸个数
    /// </summary>
    private int liveZombieCount;
    private GameObject canvas;
    private GameObject hero;

    // Use this for initialization
    void Start()
    {
        hero = GameObject.Find("Hero");
        canvas = GameObject.Find("Canvas");
        //获取关卡数
        UserInfoDataEntity userInfoDataEntity = UserInfoDataManager.sharedInstance.Load();
        int levelMainId = userInfoDataEntity.CurrentChapter;
        int levelViceId = userInfoDataEntity.CurrentLevel;
        levelEntity = UserLevelManager.SharedInstance.Load(levelMainId, levelViceId);
        //当前波数
        waveCount = 1;
        //活的僵尸个数
        liveZombieCount = 1;
        print(levelEntity.WaveCount);

        // cf_Timer.In gets a 3.0 delay and DeZombieCount. That single decrement is what opens the
        // first wave.
        cf_Timer.In(3.0f, DeZombieCount);
    }

    // Update is called once per frame
    void Update()
    {
        if (liveZombieCount == 0)
        {
            print(waveCount);
            // Wave numbers run from 1: values below WaveCount spawn ordinary waves, WaveCount
            // itself spawns the boss, and anything above it ends the level.
            if (waveCount < levelEntity.WaveCount)
            {
                LoadZombies();
                waveCount++;
            }
            else if (waveCount == levelEntity.WaveCount)
            {
                LoadBoss();
                waveCount++;
            }
            else {
                // With 4 spawn points and WaveCount 3, waves 1 and 2 spawn 4 zombies each and wave
                // 3 the boss, so kills = 4 × 2 + 1 = 9. DontRequireReceiver lets the message go
                // out even if nothing on Canvas handles MissionComplete.
                int kills = positions.childCount * (levelEntity.WaveCount - 1) + 1;
                //游戏结束,完成任务
                canvas.SendMessage("MissionComplete", kills, SendMessageOptions.DontRequireReceiver);
                //终止音乐
                cf_Utility.Destroy(GameObject.Find("Sorround"));
                //销毁超脑的脚本
                cf_Utility.Destroy(this.gameObject);
            }
        }
    }

    /// <summary>
    /// 加载僵尸
    /// </summary>
    private void LoadZombies()
    {
        foreach (Transform trans in positions)
        {
            LoadJiangsi(trans);
        }
        // The count grows by one per spawn point, matching the one zombie LoadJiangsi creates for
        // each child.
        liveZombieCount += positions.childCount;
    }

    private void LoadBoss() {
        // GetChild(0) needs positions to have at least one child. The boss adds exactly one to the
        // live count.
        Transform trans = positions.GetChild(0);
        GameObject boss = cf_Utility.Instantiate(zombieboss, trans.position, trans.rotation) as GameObject;
        boss.transform.parent = this.transform;
        boss.transform.LookAt(hero.transform.position);
        liveZombieCount++;
    }

    private void LoadJiangsi(Transform trans)
    {
        // Range with int arguments returns 0 to 99, so the branches get 51, 20, 20 and 9 of the
        // 100 values: 0–50 zombieone, 51–70 zombietwo, 71–90 zombiethree, 91–99 zombiefour.
        int random = UnityEngine.Random.Range(0, 100);
        //生成比率
        //1     0 - 50
        //2     50 - 70
        //3     70 - 90
        //4     90 - 100
        if (random <= 50)
        {
            GameObject zombie = cf_Utility.Instantiate(zombieone, trans.position, trans.rotation) as GameObject;
            // Every spawned zombie is parented under this object and turned toward the hero's
            // position at the moment it appears.
            zombie.transform.parent = this.transform;
            zombie.transform.LookAt(hero.transform.position);
        }
        else if (random > 50 && random <= 70)
        {
            GameObject zombie = cf_Utility.Instantiate(zombietwo, trans.position, trans.rotation) as GameObject;
            zombie.transform.parent = this.transform;
            zombie.transform.LookAt(hero.transform.position);
        }
        else if (random > 70 && random <= 90)
        {
            GameObject zombie = cf_Utility.Instantiate(zombiethree, trans.position, trans.rotation) as GameObject;
            zombie.transform.parent = this.transform;
            zombie.transform.LookAt(hero.transform.position);
        }
        else {
            GameObject zombie = cf_Utility.Instantiate(zombiefour, trans.position, trans.rotation) as GameObject;
            zombie.transform.parent = this.transform;
            zombie.transform.LookAt(hero.transform.position);
        }
    }

    private void DeZombieCount() {
        // Update reacts only when this brings the count to exactly zero.
        liveZombieCount--;
    }

}

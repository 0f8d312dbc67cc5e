/*
 * Drives one zombie enemy. Start scales its base hp and damage by the saved chapter and level,
 * then sends a NavMeshAgent toward the "Player" object. Update swaps between walking and aiming by
 * distance. The public hurt methods lower hp and fire animator triggers. The flinch callbacks then
 * act on the resulting state: they play the death sound, freeze the body and notify a parent by
 * message. CallAttack sends this zombie's damage to the "Canvas" object.
 */
using UnityEngine;
using UnityEngine.UI;
public class ZombieBase : MonoBehaviour
{
    public JiangsiTypeEnum jiangsi;
    ZombieStatus state;
    public float hp;
    public float damage;
    public AudioClip deadClip;
    Animator animator;
    GameObject player;
    GameObject hero;
    GameObject canvas;
    float fullHp;

    AudioSource m_audio;

    NavMeshAgent agent;
    NavMeshObstacle obstacle;
    LevelEntity _levelEntity;

    // Use this for initialization
    void  Start () {

        // The saved chapter and level read here set both the stat multiplier and _levelEntity.
        UserInfoDataEntity e = UserInfoDataManager.sharedInstance.Load();
        _levelEntity = UserLevelManager.SharedInstance.Load(e.CurrentChapter, e.CurrentLevel);

        m_audio = GetComponent<AudioSource>();

        player = GameObject.Find("Player");
        hero = GameObject.Find("Hero");
        canvas = GameObject.Find("Canvas");

        // With chapter 2 and level 3 the multiplier is 2 + 0.45 = 2.45, so a base hp of 100
        // becomes 245. A chapter and level of 0 give hp 0, so Update never moves this zombie.
        hp = hp * (e.CurrentChapter +0.15f*e.CurrentLevel);
        // fullHp keeps the scaled maximum, which BlomHurt uses for its damage.
        fullHp = hp;
        damage = damage * (e.CurrentChapter + 0.15f * e.CurrentLevel);
        animator = GetComponent<Animator>();
        agent = gameObject.GetComponent<NavMeshAgent>();
        obstacle = gameObject.GetComponent<NavMeshObstacle>();
        agent.SetDestination(player.transform.position);
        animator.SetTrigger("walk");
        state = ZombieStatus.walk;

    }
	
	// Update is called once per frame
	void  Update () {

        if (hp > 0)
        { 
            // The zombie switches to aiming within 0.9 units, but it only does so while walking.
            // This keeps the aim trigger from firing again every frame.
            if (Vector3.Distance(transform.position, player.transform.position) < 0.9)
            {
                if (state == ZombieStatus.walk)
                {
                    transform.LookAt(hero.transform);
                    // The agent is switched off before the obstacle is switched on, so the zombie
                    // stops steering and instead becomes something others path around.
                    agent.enabled = false;
                    obstacle.enabled = true;
                    obstacle.radius = 0.001f;
                    animator.SetTrigger("aim");
                    state = ZombieStatus.aim;

                }
            }
            else
            {
                // A player out of reach again sends an aiming zombie back to walking.
                if (!agent.enabled)
                {
                    // This undoes the aim step in reverse order, turning the obstacle off before
                    // the agent resumes.
                    obstacle.enabled = false;
                    agent.enabled = true;
                    animator.SetTrigger("walk");
                    state = ZombieStatus.walk;
                }
                agent.SetDestination(player.transform.position);

            }

        }


    }


    public void CallAttack()
    {
        state = ZombieStatus.shoot;
        // The cast truncates the scaled damage, so a value of 24.5 sends 24.
        canvas.SendMessage("hurt", (int)damage, SendMessageOptions.DontRequireReceiver);
    }

    /// <summary>
    /// SetStateAim moves the state out of shoot, so BodyHurt and HeadHurt can trigger flinches
    /// again.
    /// </summary>
    public void SetStateAim()
    {
        state = ZombieStatus.aim;
    }

    public void CallFlinch()
    {
        if (state == ZombieStatus.dead)
        {
            // The int overload of Random.Range excludes its maximum, so this picks death animation
            // 1 or 2.
            animator.SetInteger("death", UnityEngine.Random.Range(1, 3));

            // Without an AudioSource the method returns here. The agent then stays enabled and
            // DeZombieCount is never sent.
            if (m_audio == null)
                return;

            m_audio.clip = deadClip;
            m_audio.Play();



            agent.enabled = false;
            obstacle.enabled = true;
            gameObject.SendMessageUpwards("DeZombieCount", SendMessageOptions.DontRequireReceiver);
        }

        else if (state == ZombieStatus.walk)
        {
            animator.SetTrigger("walk");
        }
        else
        {

            animator.SetTrigger("aim");
        }


    }

    public void CallHeadFlinch()
    {
        if (state == ZombieStatus.dead)
        {
            // A headshot kill uses the "head" trigger and also sends ShowBaotou to the canvas,
            // unlike CallFlinch.
            animator.SetTrigger("head");

            if (m_audio == null)
                return;


            m_audio.clip = deadClip;
            m_audio.Play();

            agent.enabled = false;
            obstacle.enabled = true;
            canvas.SendMessage("ShowBaotou", SendMessageOptions.DontRequireReceiver);

            gameObject.SendMessageUpwards("DeZombieCount", SendMessageOptions.DontRequireReceiver);

        }

        else if (state == ZombieStatus.walk)
        {
            animator.SetTrigger("walk");
        }
        else
        {

            animator.SetTrigger("aim");
        }


    }

    public void CallDestory()
    {

        cf_Utility.Destroy(gameObject);

    }

    /// <summary>
    /// The parameter shadows the damage field, so the incoming hit is subtracted, not this zombie's
    /// attack value.
    /// </summary>
    public void BodyHurt(int damage)
    {
        hp -= damage;
        if (hp <= 0)
        {
            // Setting dead here is what makes the later flinch callbacks run the death branch.
            state = ZombieStatus.dead;
            animator.SetTrigger("flinch");
     
        }

        else if (state != ZombieStatus.shoot)
        {
            animator.SetTrigger("flinch");
        }
    }

    public void HeadHurt(int damage)
    {
        hp -= damage;
        if (hp <= 0)
        {
            state = ZombieStatus.dead;
            animator.SetTrigger("headflinch");
           
        }
        else if (state != ZombieStatus.shoot)
        {
            animator.SetTrigger("headflinch");
          
        }
    }

    public void BlomHurt()
    {
        // The hit scales with maximum hp. With fullHp 245 it removes 0.4 × 245 + 40 = 138.
        hp -= (fullHp * 0.4f + 40);
        if (hp <= 0)
        {
            state = ZombieStatus.dead;
            animator.SetTrigger("flinch");

        }

        else if (state != ZombieStatus.shoot)
        {
            animator.SetTrigger("flinch");
        }
    }
}

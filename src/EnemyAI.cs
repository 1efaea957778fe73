/*
 * Drives a NavMesh enemy each frame while it is alive. Its walk animation follows the distance it
 * actually moved since the last frame. It chases the player within 7 units unless the player is in
 * water, and attacks within 3.5 units at most once per 1.5 seconds. Otherwise it picks a random
 * ground point every timerChangePoint seconds. Each assignment to curHealth refreshes the health
 * bar. When health drops to zero or below, the enemy gives the player meat and one experience
 * point, then dies.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.UI;

public class EnemyAI : MonoBehaviour
{
    public float maxHealth;
    float timer;
    public float timerChangePoint;
    public float radius;
    float timeAttack;
    bool isAttack;
    Animator anim;
    Vector3 enemyDest;
    NavMeshAgent agent;
    public Transform healthImg;
    bool isDeath;
    public bool isTakeDamage;
    float timerEscape;
    byte xi;
    public Image health;
    Transform player;
    bool isReady = false;
    float _curHealth;
    /// <summary>
    /// Each assignment, including the one in Start, runs UpdateHealth.
    /// </summary>
    public float curHealth
    {
        get { return _curHealth; }
        set
        {
            _curHealth = value;
            UpdateHealth();
        }
    }
    // Use this for initialization
    public void Start()
    {
        player = BackpackSystem.Instance.gameObject.transform;
       
        // This shows the bar through the setter, and the HideHp call right after hides it again.
        curHealth = maxHealth;
        HideHp();
        agent = GetComponent<NavMeshAgent>();
        
        anim = GetComponent<Animator>();
        oldPos = transform.position;
        isReady = true;
    }
    bool isRun;
    Vector3 oldPos;
    void Update()
    {
        if (!isDeath)
        {
            CheckAnimation();

            AgressiveBehavior();
        }
    }

    void CheckAnimation()
    {
        
        // Speed is the distance moved per frame; for example, 0.01 units in 0.02 s gives 0.5,
        // above 0.1, so walking starts.
        float dist = (oldPos - transform.position).magnitude;
        float speed = dist / Time.deltaTime;
        if (speed > 0.1f)
        {
            if (!isRun && !isAttack)
            {
                isRun = true;
                AnimStart();
            }
        } else if(isRun && !isAttack)
        {
            isRun = false;
            AnimStop();
        }
        oldPos = transform.position;
    }

    void AnimStop()
    {
        anim.SetBool("isWalk", false);
    }

    void AnimStart()
    {
        anim.SetBool("isWalk", true);
    }

    void UpdateHealth()
    {
        if (!isDeath)
        {
            // Setting isDeath makes later assignments do nothing, and the disabled collider stops
            // further hits before the object is destroyed 4 s later.
            if (_curHealth <= 0)
            {
                BackpackSystem.Instance.AddItems(ItemType.MEAT, 1);
                ExperienceController.Instance.curExp += 1;
                isDeath = true;
                GetComponent<Collider>().enabled = false;
                agent.isStopped = true;
                anim.SetTrigger("Death");
                Destroy(gameObject, 4);
            }
            healthImg.gameObject.SetActive(true);
            // Cancelling before re-invoking keeps the bar visible for 2 s after the latest change
            // rather than the first.
            CancelInvoke("HideHp");
            health.fillAmount = curHealth / maxHealth;
            Invoke("HideHp", 2);
        }
    }
    void HideHp()
    {
        healthImg.gameObject.SetActive(false);
    }

    void AgressiveBehavior()
    {
        if (Vector3.Distance(transform.position, player.transform.position) <= 7 && !PlayerVitals.Instance.inWater)
        {
            Chase();
            healthImg.transform.LookAt(player.GetChild(0).transform);
        }
        else
        {
            // The timer starts at 0, so the first patrol point is chosen on the first frame out of
            // range.
            if (timer <= 0)
            {
                Patrol();
                timer = timerChangePoint;
            }
            else
            {
                timer -= Time.deltaTime;
            }
        }
    }

    void Chase()
    {
        agent.SetDestination(player.transform.position);
        transform.rotation = Quaternion.Slerp(transform.rotation, Quaternion.LookRotation(player.transform.position - transform.position), Time.deltaTime);
        anim.SetBool("isWalk", true);
        if (Vector3.Distance(transform.position, player.transform.position) <= 3.5f)
        {
            anim.SetBool("isWalkAttack", false);
            // isReady stays false until the coroutine finishes, so overlapping attacks cannot
            // start.
            if (isReady) StartCoroutine(Attack());
        }
        else
        {
            anim.SetBool("isWalkAttack", true);
        }
    }
    
    IEnumerator Attack()
    {
        isReady = false;
        anim.SetTrigger("Attack");
        PlayerVitals.Instance.TakeDamage();
        yield return new WaitForSeconds(1.5f);
        isReady = true;

    }

    void Patrol()
    {
        RaycastHit hit;
        // The ray starts 25 units above the random point and reaches 50 down, so only ground
        // within 25 units below the enemy counts; on a miss the old destination stays.
        if (Physics.Raycast(RandomPos(), Vector3.down, out hit, 50))
        {
            enemyDest = hit.point;
            agent.SetDestination(enemyDest);
           
        }
    }

    Vector3 RandomPos()
    {
        // Offsets cover a square of side 2 × radius around the enemy, not a circle.
        return new Vector3(Random.Range(-radius, radius), 25, Random.Range(-radius, radius)) + transform.position;
    }
}

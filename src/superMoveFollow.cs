/*
 * Once startFollow is set, walks an enemy to target. Each frame it disables EnemyPetrol and
 * AIController, enables the NavMeshAgent and steers the agent to the target's position.
 * Constants.enemySound works as a shared flag, so holdSound plays at most once per object and is
 * blocked for others for two seconds. On arrival the enemy adds itself to
 * Constants.superMoveEnemyCount, clears startFollow and stops the walk animation 0.15 seconds
 * later.
 */
using UnityEngine;

public class superMoveFollow : MonoBehaviour
{

    // Use this for initialization
    public Transform target;
    public NavMeshAgent agent;
    Animator anim;
    int waitInc;
    public bool startFollow;
    public AudioClip holdSound;
    bool onceplayed;

    void Start()
    {
        agent = gameObject.GetComponent<NavMeshAgent>();
        anim = gameObject.GetComponent<Animator>();
    }

    void soundDelay()
    {
        Constants.enemySound = false;
    }

    // Update is called once per frame
    void Update()
    {
        if (startFollow)
        {
            if (!Constants.enemySound && !onceplayed)
            {
                if (holdSound != null)
                {
                    onceplayed = true;
                    Constants.enemySound = true;
                    audio.PlayOneShot(holdSound);
                    Invoke("soundDelay", 2f);
                }
            }
            gameObject.GetComponent<EnemyPetrol>().enabled = false;
            gameObject.GetComponent<AIController>().enabled = false;
            waitInc++;
            if (!agent.enabled)
            {
                agent.enabled = true;
                anim.SetFloat("Translate", 0.03f);
            }
            agent.destination = target.position;
            // Because waitInc must exceed 5, arrival is not checked during the first five frames
            // of following.
            if (agent.remainingDistance <= 0.2f && waitInc > 5)
            {
                Constants.superMoveEnemyCount++;
                Invoke("stopEnemy",0.15f);
                startFollow = false;
            }
        }
    }

    void stopEnemy()
    {
        anim.SetFloat("Translate", 0f);
    }
}

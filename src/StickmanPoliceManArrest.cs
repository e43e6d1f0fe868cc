/*
 * Guard that, once startFollow is set, turns off its patrol and AI components and chases target
 * with its NavMeshAgent every frame. The first chase frame may schedule one hold sound after a
 * random 0.3 to 1.2 seconds. It uses Constants.enemySound as a lock shared by all guards, released
 * two seconds later. stopEnemy, queued every frame, ends the chase near the target.
 */
using UnityEngine;

public class StickmanPoliceManArrest : MonoBehaviour
{
    public Transform target;
    public NavMeshAgent agent;
    private Animator anim;
    int waitInc = 0;
    public bool startFollow = false;
    public AudioClip holdSound;
    bool targetIsSet =false;
    bool onceplayed = false;
    void Start()
    {
        agent = gameObject.GetComponent<NavMeshAgent>();
        anim = gameObject.GetComponent<Animator>();
        // Start already reads target, so target must be assigned in the inspector.
        agent.destination = target.position;

    }

    void soundDelay()
    {
        Constants.enemySound = false;
    }

    public void StartRunning()
    {
        // Enables the agent and starts the run animation without setting startFollow, so the chase
        // logic in Update stays off.
        agent.enabled = true;
        agent.destination = target.position;
        anim.SetFloat("Translate", 0.03f);
        targetIsSet = true;
    }

    void PlayHoldSOund()
    {
        audio.PlayOneShot(holdSound);
    }

    void Update()
    {

        if (startFollow)
        {
            // Plays only if no other guard holds enemySound; onceplayed limits this guard to one
            // hold sound for its whole lifetime.
            if (!Constants.enemySound && !onceplayed && holdSound!=null)
            {
                onceplayed = true;
                Constants.enemySound = true;
                float holdSoundDelay = Random.Range(0.3f, 1.2f);
                Invoke("PlayHoldSOund",holdSoundDelay);
                Invoke("soundDelay", 2.0f);
            }
                // Patrol and AI components are switched off again on every chase frame, so they
                // stay off while the guard chases.
                gameObject.GetComponent<EnemyPetrol>().enabled = false;
            gameObject.GetComponent<AIController>().enabled = false;
            waitInc++;
            if (!agent.enabled)
            {
                agent.enabled = true;
                anim.SetFloat("Translate", 0.03f);
            }
            // Queued two seconds ahead on every chase frame, so checks keep arriving every frame
            // once the chase has run for two seconds.
            Invoke("stopEnemy",2f);
            // Re-read every frame so the agent follows a moving target.
            agent.destination = target.position;
        }
    }

    void stopEnemy()
    {
        // Stops only when within 0.2 units of the destination after more than five chase frames,
        // and counts the guard in superMoveEnemyCount once: the checks still queued are dropped.
        if (agent.remainingDistance <= 0.2f && waitInc > 5)
        {
            CancelInvoke("stopEnemy");
            Constants.superMoveEnemyCount++;
            anim.SetFloat("Translate", 0f);
            startFollow = false;
        }
    }
}

/*
 * Drives a NavMeshAgent enemy that targets the Player-tagged object and, by distance, idles,
 * chases or attacks, then falls as a ragdoll on death. Update picks one behaviour each frame;
 * attack paces hits with attackTime and calls HealthPlayer.ApplyDamage on the target. ApplyDamage
 * lowers health and, at zero or below, runs Dead and adds scoreValue to GameController.score.
 */
using UnityEngine;
using UnityEngine.AI;

public class EnemyController : MonoBehaviour

{
    public float health = 50f;
    public int scoreValue = 1;
    public Transform target;
    public float chaseRange = 10f;
    public float repereRange = 10f;
    public float attackRange = 2.2f;
    public float attackRepeatTime = 1f;
    bool isDead;
    float Distance;
    public float attackTime;
    public int TheDamage;
    public Animator Animation;

    public NavMeshAgent agent;




    // Setup all references needed before the game start
    void Start()
    {
        agent = GetComponent<NavMeshAgent>();
        Animation = GetComponent<Animator>();
        // attackTime holds the earliest time of the next hit; starting it at Time.time lets the
        // first attack land as soon as the target is in range.
        attackTime = Time.time;

        //Desable all Rigidbody component when the game start
        Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();
        // Child rigidbodies stay kinematic while alive so the Animator, not physics, moves the
        // bones; Dead turns them back to dynamic.
        foreach (var rigidbody in rigidbodys)
        {
            rigidbody.isKinematic = true;
        }
    }

    private void OnTriggerEnter(Collider other)
    {
        Animation.Play("Cry");
        if (other.tag == "Player")
        {
            target = other.transform;
        }

    }

    private void OnTriggerExit(Collider other)
    {
        if (other.tag == "Player")
        {
            target = null;
        }
    }


    // Update is called once per frame
    void Update()
    {

        if (target == null)
        {

            target = GameObject.FindWithTag("Player").transform;
        }

        if (target == null)
        {
            target = GameObject.FindWithTag("Player").transform;
        }


        Distance = Vector3.Distance(transform.position, target.position);

        // A distance exactly equal to chaseRange or attackRange matches none of the three tests,
        // so the previous animation and destination stay for that frame.
        if (!isDead)
        {
            if (Distance > chaseRange)
            {

                idle();

            }

            if (Distance < chaseRange && Distance > attackRange)
            {
                chase();
            }

            if (Distance < attackRange)
            {
                attack();
            }
        }

    }

    void chase()
    {

        Animation.SetBool("Walk", true);
        Animation.SetBool("Idle", false);
        Animation.SetBool("Attack", false);
        agent.destination = target.position;
    }

    void attack()
    {

        agent.destination = transform.position;

        // With attackRepeatTime 1, a hit at t=3.0 sets attackTime to 4.0, so the next hit can
        // happen only once Time.time passes 4.0.
        if (Time.time > attackTime)
        {

            attackTime = Time.time + attackRepeatTime;
            Animation.SetBool("Walk", false);
            Animation.SetBool("Idle", true);
            Animation.SetBool("Attack", true);
            target.GetComponent<HealthPlayer>().ApplyDamage(TheDamage);
            Debug.Log("L'enemi a envoyé" + TheDamage + "points de dégats");
            attackTime = Time.time + attackRepeatTime;



            if (target == null)
            {
                Animation.SetBool("Walk", false);
                Animation.SetBool("Idle", false);
                Animation.SetBool("Attack", false);
                Animation.Play("Eat");
            }


        }
    }

    void idle()
    {
        Animation.SetBool("Idle", true);
        Animation.SetBool("Walk", false);

    }


    public void ApplyDamage(float damage)
    {

        if (!isDead)
        {
            Animation.Play("Hit");
        }

        health -= damage;

        // Destroying this component stops further Update calls from the next frame on, while the
        // rest of this block still runs.
        if (health <= 0f)
        {
            Destroy(GetComponent<EnemyController>());
            Dead();
            GameController.score += scoreValue;
            gameObject.tag = "Untagged";
            agent.enabled = false;
        }

    }


    void Dead()
    {
        isDead = true;

        Animation.enabled = false;
        //Activate all Rigidbody components when the death happens
        Rigidbody[] rigidbodys = GetComponentsInChildren<Rigidbody>();
        foreach (var rigidbody in rigidbodys)
        {
            rigidbody.isKinematic = false;
        }
        // With isDead set, Update skips all behaviour; the body is destroyed 40 seconds later.
        attackRange = 0;
        Animation.SetBool("Walk", false);
        Animation.SetBool("Idle", false);
        Animation.SetBool("Attack", false);
        Animation.SetBool("Dead", false);

        //Finally destroy the enemy
        Destroy(transform.gameObject, 40f);
    }

}

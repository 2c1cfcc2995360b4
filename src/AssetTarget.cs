/*
 * Holds health for an animated object; when damage brings it to zero or below, the Walk, Idle and
 * Attack bools are cleared and Dead is set.
 */
using UnityEngine;

public class AssetTarget : MonoBehaviour
{

    public float health = 50f;
    public Animator Animation;

    // Start is called before the first frame update
    void Start()
    {
        Animation = GetComponent<Animator>();
    }

    public void TakeDamage(float amount)
    {
        health -= amount;
        // Later hits also pass this check, because Dead leaves health at 0.
        if (health <= 0f)
        {
            Animation.SetBool("Walk", false);
            Animation.SetBool("Idle", false);
            Animation.SetBool("Attack", false);
            Dead();
        }
    }

    void Dead()
    {
        Animation.SetBool("Walk", false);
        Animation.SetBool("Idle", false);
        Animation.SetBool("Attack", false);
        health = 0;
        Animation.SetBool("Dead", true);
    }
}

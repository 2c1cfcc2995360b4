using UnityEngine;

public class HealthPlayer : MonoBehaviour
{
    public int currentHealth = 100;

    // EnemyController's bite: GameOver reads currentHealth at or below zero as dead.
    public void ApplyDamage(int damage)
    {
        currentHealth -= damage;
    }
}

using UnityEngine;

public class EjectBullet : MonoBehaviour
{
    // Update is called once per frame
    void Update()
    {
        // Runs every frame, so the bullet is removed five seconds after it starts updating.
        Destroy(transform.gameObject, 5f);
    }
}

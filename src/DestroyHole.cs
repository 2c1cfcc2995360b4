using UnityEngine;

public class DestroyHole : MonoBehaviour
{
	// Use this for initialization
	void Start()
	{
		// Removed 0.1 seconds after it spawns, so each hole shows only briefly.
		Destroy(gameObject, 0.1f);
	}
}

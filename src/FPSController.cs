using UnityEngine;

// The player's movement; GameOver only switches it off.
public class FPSController : MonoBehaviour
{
}

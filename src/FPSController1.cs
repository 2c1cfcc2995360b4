using UnityEngine;

// The player's movement; GameOver1 only switches it off.
public class FPSController1 : MonoBehaviour
{
}

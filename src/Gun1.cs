using UnityEngine;

// The player's shooting; GameOver1 only switches it off.
public class Gun1 : MonoBehaviour
{
}

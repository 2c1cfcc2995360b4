using UnityEngine;

// The player's shooting; GameOver only switches it off.
public class Gun : MonoBehaviour
{
}

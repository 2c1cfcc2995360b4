using UnityEngine;

public class FadeIng : MonoBehaviour
{
		
	public Animator anim;
	// Use this for initialization
	void Start() {
		// anim must be assigned in the Inspector, since nothing here sets it.
		anim.Play("FadeOut");
	}
}

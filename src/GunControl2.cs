/*
 * Each frame, reads the second player's axes and joystick button and passes them to the Animator
 * as parameters, so the animation controller drives turning, walking, jumping, firing and aiming.
 */
using UnityEngine;

public class GunControl2 : MonoBehaviour
{
	public Animator anim;
	// Use this for initialization
	void Start()
	{
		// Replaces any Animator set in the inspector with this object's own.
		anim = GetComponent<Animator>();
	}

	// Update is called once per frame
	void Update()
	{

		float forward = Input.GetAxis("Vertical2");
		float turn = Input.GetAxis("Horizontal2");
		anim.SetFloat("Tourner", turn);
		anim.SetFloat("Marcher", forward);

		if (Input.GetKeyDown(KeyCode.Joystick2Button0))
		{
			// Starts the Jump state directly instead of setting a parameter.
			anim.Play("Jump");
		}

		float tir = Input.GetAxis("Fire2_P2");
		anim.SetFloat("Tir", tir);

		float viser = Input.GetAxis("Viser_P2");
		anim.SetFloat("Viser", viser);
	
}
}

/*
 * Starts a timed return to the Menu2 scene when Submit Button or Fire2 is pressed: EndGame records
 * the time and Update acts on it.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameScript : MonoBehaviour
{

    public Animator animFade;
    public bool startCount = false;
    public float startTime = 0.0f;


    // Start is called before the first frame update
    void Start()
    {
    }


    private void Update()
    {
        if (Input.GetButtonDown("Submit Button"))
        {
            EndGame();
        }

        if (Input.GetButtonDown("Fire2"))
        {
            EndGame();
        }


        if (startCount == true)
        {
            // From 0.7 s after EndGame the FadeIn state is played every frame; after 1.5 s Menu2
            // loads and timeScale goes back to 1.
            if (startTime + 0.7f < Time.time)
            {
                animFade.Play("FadeIn");
            }


            if (startTime + 1.5f < Time.time)
            {
                SceneManager.LoadScene("Menu2");
                Time.timeScale = 1;

            }
        }



    }


    public void EndGame()
    {
        startCount = true;
        startTime = Time.time;
    }
}

using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{


    // Start is called before the first frame update

    public HealthPlayer playerHealth;
    public Transform Player;
    public Transform gameOverCanvas;
    public Transform gameOverCanvasNbDead ;



    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {
        // Runs every frame while health is at or below zero; nothing here turns movement or
        // shooting back on.
        if (playerHealth.currentHealth <= 0)
        {
            gameOverCanvas.gameObject.SetActive(true);
            gameOverCanvasNbDead.gameObject.SetActive(true);

            Player.GetComponent<FPSController>().enabled = false;
            Player.GetComponent<Gun>().enabled = false;
        }

    }
}

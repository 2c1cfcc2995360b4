using UnityEngine;
using UnityEngine.UI;

public class GameOver1 : MonoBehaviour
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
        // Same check as GameOver, for FPSController1 and Gun1; nothing here turns them back on.
        if (playerHealth.currentHealth <= 0)
        {
            gameOverCanvas.gameObject.SetActive(true);
            gameOverCanvasNbDead.gameObject.SetActive(true);

            Player.GetComponent<FPSController1>().enabled = false;
            Player.GetComponent<Gun1>().enabled = false;
        }

    }
}

using UnityEngine;
using UnityEngine.UI;

public class GameController : MonoBehaviour
{
    public static int score;
    public Text text;


    // Start is called before the first frame update
    void Start()
    {

        // score is static and survives scene loads, so each new game starts from zero kills.
        score = 0;

    }

    // Update is called once per frame
    void Update()
    {

        text = GameObject.FindGameObjectWithTag("MonstreDead").GetComponent<Text>();


        text.text = "Monstre tue : " + score;


    }
}

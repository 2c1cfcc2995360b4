/*
 * Keeps a per-instance score and writes it, followed by Tue, into the Text on the
 * MonstreDead-tagged object whenever AddScore is called.
 */
using UnityEngine;
using UnityEngine.UI;
public class ScoreScript : MonoBehaviour
{
    public Text scoreText;
    public static int scorevalue = 0;
 
    public int score;
 
    private void Start()
    {
        scoreText = GameObject.FindGameObjectWithTag("MonstreDead").GetComponent<Text>();
 
    }
 
    public void AddScore(int newScoreValue)
    {
        score += newScoreValue;
        UpdateScore();
    }
 
    void UpdateScore()
    {
        scoreText.text = score + "Tue";
    }
}

/*
 * Reads scoreNow from the GameController once, in Start, and shows it as "Your score: N". Later
 * changes to the score are not shown.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreGameOver : MonoBehaviour
{
    private int score;
    private Text text;
    public GameObject gameController;

    void Start()
    {
        text = GetComponent<Text>();
        score = gameController.GetComponent<GameController>().scoreNow;

        text.text = "Your score: " + score;
    }
}

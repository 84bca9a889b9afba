/*
 * Shows the game-over screen: OnGameOver("End") fades a full-screen image from clear to colorTo
 * over timeBlack seconds, then enables the game-over panel, and timeScore seconds later Update
 * reveals the score and button. StartNewGame and MainMenu load scenes by name.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class GameOverUI : MonoBehaviour
{

    public Image fadePlane;
    public GameObject FadeObject;
    public GameObject gameOverUI;
    public GameObject yourScore;
    public GameObject Button;
    public Color colorTo;
    public float timeBlack;
    public float timeScore;
    bool scoreAndButton;
    GameObject player;
    // Use this for initialization
    public void Start()
    {
        player = GameObject.FindWithTag("Player");
        scoreAndButton = false;
    }

    /// <summary>
    /// Any argument other than "End" is ignored.
    /// </summary>
    public void OnGameOver(string WinOnEnd)
    {
        if (WinOnEnd == "End")
        {
            FadeObject.SetActive(true);
            StartCoroutine(Fade(Color.clear, colorTo, timeBlack));
        }
    }

    IEnumerator Fade(Color from, Color to, float time)
    {
        // percent grows by deltaTime/time; Lerp clamps, so the last step sets the colour exactly
        // to the target and the check below passes.
        float speed = 1 / time;
        float percent = 0;

        while (percent < 1)
        {
            percent += Time.deltaTime * speed;
            fadePlane.color = Color.Lerp(from, to, percent);
            if (fadePlane.color == to && !scoreAndButton)
            {
                gameOverUI.SetActive(true);
                // Turns the delay into an absolute time once, guarded by scoreAndButton.
                timeScore = timeScore + Time.time;
                scoreAndButton = true;
            }
            yield return null;
        }
    }

    void Update()
    {
        if (Time.time > timeScore && scoreAndButton)
        {
            yourScore.SetActive(true);
            Button.SetActive(true);
        }
    }

    /// <summary>
    /// Maps "1" to "4" to level scenes; other strings load nothing.
    /// </summary>
    public void StartNewGame(string scene)
    {
        if (scene == "2")
        {
            Application.LoadLevel("Paris");
        }
        if (scene == "1")
        {
            Application.LoadLevel("FirstLevel");
        }
        if (scene == "3")
        {
            Application.LoadLevel("Tokyo");
        }
        if (scene == "4")
        {
            Application.LoadLevel("Moscow");
        }
    }

    public void MainMenu()
    {
        Application.LoadLevel("mainMenu");
    }
}

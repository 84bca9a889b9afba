/*
 * Copies the player's score into this Text component every frame as a plain number. The "" +
 * prefix turns the int into a string, so negative scores appear with a minus sign.
 */
using UnityEngine;
using UnityEngine.UI;

public class ScoreOnline : MonoBehaviour
{
    private int scoreNow;
    private Text text;
    public GameObject player;

    void Start()
    {
        text = GetComponent<Text>();
        scoreNow = 0;
    }

    void Update()
    {
        scoreNow = player.GetComponent<PlayerController>().score;
        text.text = "" + scoreNow;
    }
}

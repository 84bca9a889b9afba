/*
 * Shows the player's health as "Power" text and as a bar. The text shows health * 100, truncated,
 * times 10. The bar moves from x -420 to 0 and scales x from 0 to 1 as health goes from 0 to 2.1.
 */
using UnityEngine;
using UnityEngine.UI;

public class PowerOnline : MonoBehaviour
{
    private int powerNow;
    private Text text;

    public GameObject player;
    public GameObject powerNowGraphic;
    private Transform trGraphic;
    private Vector3 startPos;
    private Vector3 startScale;
    private Vector3 maxPos;
    private Vector3 maxScale;

    void Start()
    {
        text = GetComponent<Text>();
        trGraphic = powerNowGraphic.GetComponent<Transform>();

        startPos = new Vector3(-420, 311, 0);
        startScale = new Vector3(0, 1, 1);

        maxPos = new Vector3(0, 311, 0);
        maxScale = new Vector3(1, 1, 1);
    }

    void Update()
    {
        // Example: health 3.09 gives 309, which is shown as "Power: 3090".
        powerNow = ((int)(player.GetComponent<PlayerController>().health * 100f));

        text.text = "Power: " + powerNow * 10;

        // Vector3.Lerp clamps its t, so any health of 2.1 or more shows a full bar and negative
        // health shows an empty one.
        float lerpPos = player.GetComponent<PlayerController>().health / 2.1f;

        trGraphic.localPosition = Vector3.Lerp(startPos, maxPos, lerpPos);

        trGraphic.localScale = Vector3.Lerp(startScale, maxScale, lerpPos);
    }
}

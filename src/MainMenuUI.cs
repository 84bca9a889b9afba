/*
 * Fades the screen in from colorFade to clear when the scene starts, shows flyingGhost and
 * mainMenuButton once their delays have passed, and lets the player page through four city maps
 * and two ghost characters using string commands. NewLavel keeps the city index `number` in 1..4.
 * It closes every ChangeCity map and then opens the chosen one, showing that city's button.
 * NewGhost keeps `numberPlayer` in 2..3 and ignores a command that repeats the previous one, using
 * `oldNextBack`. Setting `nextLevel` from outside advances the map exactly once on the next
 * Update, and this path leaves every city button hidden.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class MainMenuUI : MonoBehaviour
{
    public GameObject flyingGhost;
    public GameObject mainMenuButton;
    /// <summary>
    /// These flags make each timed reveal fire only once. Without them, Update would call
    /// SetActive(true) every frame and undo ChoiceLevel or ChoicePlayer hiding the same objects.
    /// </summary>
    private bool flyingGhostShown;
    private bool mainMenuButtonShown;

    public float timeFlyingGhost = 3.8f;
    public float timeMainMenuButton = 4.8f;

    public Image fadePlane;
    public Color colorFade;
    public float timeBlack;

    public GameObject choiseLavel;
    public GameObject choiseGhost;
    public GameObject gameController;


    /// <summary>
    /// The current city index. Start sets it to 1, and every branch of NewLavel wraps it back into
    /// the range 1..4.
    /// </summary>
    private int number;
    /// <summary>
    /// The selected ghost index. Start sets it to 2, and NewGhost cycles it only between 2 and 3.
    /// </summary>
    public int numberPlayer;

    public GameObject buttonLitel;
    public GameObject buttonCity2;
    public GameObject buttonCity3;
    public GameObject buttonCity4;

    public GameObject city1;
    public GameObject city2;
    public GameObject city3;
    public GameObject city4;

    public GameObject Ghost1;
    public GameObject Ghost2;
    public GameObject Ghost3;
    public GameObject GhostObject1;
    public GameObject GhostObject2;
    public GameObject GhostObject3;

    public bool nextLevel;

    /// <summary>
    /// Holds the last command NewGhost applied. The initial value "On" matches no command, so the
    /// first call always runs.
    /// </summary>
    private string oldNextBack = "On";

    void Start()
    {
        number = 1;
        numberPlayer = 2;
        // Turns the two delays into absolute times measured from when Start runs. If Start runs at
        // Time.time 0, the ghost appears at 3.8 s and the button at 4.8 s.
        timeFlyingGhost = timeFlyingGhost + Time.time;
        timeMainMenuButton = timeMainMenuButton + Time.time;

        // Fades fadePlane from colorFade to fully transparent over timeBlack seconds, uncovering
        // the menu.
        StartCoroutine(Fade(colorFade, Color.clear, timeBlack));
    }

    IEnumerator Fade(Color from, Color to, float time)
    {
        // The progress step is scaled by the frame time, so the fade takes `time` seconds whatever
        // the frame rate. For time = 2 at 60 fps, percent grows by about 0.0083 per frame, which
        // is about 120 frames.
        float speed = 1 / time;
        float percent = 0;

        // Color.Lerp clamps its t to the range 0..1, so on the last frame an overshoot past 1
        // still lands exactly on `to`.
        while (percent < 1)
        {
            percent += Time.deltaTime * speed;
            fadePlane.color = Color.Lerp(from, to, percent);
            yield return null;
        }
    }

    void Update()
    {
        if(Time.time >= timeFlyingGhost && !flyingGhostShown)
        {
            flyingGhost.SetActive(true);
            flyingGhostShown = true;
        }

        if(Time.time >= timeMainMenuButton && !mainMenuButtonShown)
        {
            mainMenuButton.SetActive(true);
            mainMenuButtonShown = true;
        }

        // The flag is cleared straight after use, so each time it is set the map advances only one
        // step.
        if(nextLevel == true)
        {
            NewLavel("nextTrailerOnly");
            nextLevel = false;
        }
    }

    public void ChoiseMainMenu()
    {
        flyingGhost.SetActive(true);
    }

    /// <summary>
    /// This hides only the intro objects. If it runs before their reveal times, Update will still
    /// switch them on later.
    /// </summary>
    public void ChoiceLevel()
    {
        flyingGhost.SetActive(false);
        mainMenuButton.SetActive(false);
    }

    public void ChoicePlayer()
    {
        flyingGhost.SetActive(false);
        mainMenuButton.SetActive(false);
        choiseLavel.SetActive(false);

    }

    /// <summary>
    /// This fades the plane to opaque black over 2 s. It only changes the color; nothing here
    /// changes the scene.
    /// </summary>
    public void GoGame()
    {
        StartCoroutine(FadeGo(Color.clear, Color.black, 2f));
    }

    IEnumerator FadeGo(Color from, Color to, float time)
    {
        float speed = 1 / time;
        float percent = 0;

        while (percent < 1)
        {
            percent += Time.deltaTime * speed;
            fadePlane.color = Color.Lerp(from, to, percent);
            yield return null;
        }
    }

    /// <summary>
    /// All four city buttons are hidden first. "clear", "nextTrailerOnly" and any unknown string
    /// therefore end with no button visible.
    /// </summary>
    public void NewLavel(string nextBack)
    {
        buttonLitel.SetActive(false);
        buttonCity2.SetActive(false);
        buttonCity3.SetActive(false);
        buttonCity4.SetActive(false);

        // Example: with number = 4, "next" gives 5, which wraps to 1. City 1 then opens and its
        // button is shown.
        if (nextBack == "next")
        {
            number = number + 1;
            if (number == 5)
            {
                number = 1;
            }
            if (number == 0)
            {
                number = 4;
            }

            // Every map is closed before one is opened, so only the selected city stays open.
            city1.GetComponent<ChangeCity>().CloseMap();
            city2.GetComponent<ChangeCity>().CloseMap();
            city3.GetComponent<ChangeCity>().CloseMap();
            city4.GetComponent<ChangeCity>().CloseMap();

            if (number == 1)
            {
                buttonLitel.SetActive(true);
                // The city object is activated before OpenMap is called on its ChangeCity
                // component.
                city1.SetActive(true);
                city1.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 2)
            {
                buttonCity2.SetActive(true);
                city2.SetActive(true);
                city2.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 3)
            {
                buttonCity3.SetActive(true);
                city3.SetActive(true);
                city3.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 4)
            {
                buttonCity4.SetActive(true);
                city4.SetActive(true);
                city4.GetComponent<ChangeCity>().OpenMap();
            }
        }

        // Example: with number = 1, "back" gives 0, which wraps to 4. The == 5 check cannot match
        // on this path.
        if (nextBack == "back")
        {
            number = number - 1;

            if (number == 5)
            {
                number = 1;
            }
            if (number == 0)
            {
                number = 4;
            }

            city1.GetComponent<ChangeCity>().CloseMap();
            city2.GetComponent<ChangeCity>().CloseMap();
            city3.GetComponent<ChangeCity>().CloseMap();
            city4.GetComponent<ChangeCity>().CloseMap();

            if (number == 1)
            {
                buttonLitel.SetActive(true);
                city1.SetActive(true);
                city1.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 2)
            {
                buttonCity2.SetActive(true);
                city2.SetActive(true);
                city2.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 3)
            {
                buttonCity3.SetActive(true);
                city3.SetActive(true);
                city3.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 4)
            {
                buttonCity4.SetActive(true);
                city4.SetActive(true);
                city4.GetComponent<ChangeCity>().OpenMap();
            }
        }

        // "this" reopens the current city without changing the index or closing the others. It
        // restores the view after a "clear".
        if (nextBack == "this")
        {
            if (number == 1)
            {
                buttonLitel.SetActive(true);
                city1.SetActive(true);
                city1.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 2)
            {
                buttonCity2.SetActive(true);
                city2.SetActive(true);
                city2.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 3)
            {
                buttonCity3.SetActive(true);
                city3.SetActive(true);
                city3.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 4)
            {
                buttonCity4.SetActive(true);
                city4.SetActive(true);
                city4.GetComponent<ChangeCity>().OpenMap();
            }
        }

        // "clear" closes all maps but keeps `number`, so a later "this" returns to the same city.
        if (nextBack == "clear")
        {
            city1.GetComponent<ChangeCity>().CloseMap();
            city2.GetComponent<ChangeCity>().CloseMap();
            city3.GetComponent<ChangeCity>().CloseMap();
            city4.GetComponent<ChangeCity>().CloseMap();
        }

        // This works like "next" but never shows a city button. It is the path taken by the
        // `nextLevel` flag in Update.
        if (nextBack == "nextTrailerOnly")
        {
            number = number + 1;
            if (number == 5)
            {
                number = 1;
            }
            if (number == 0)
            {
                number = 4;
            }

            city1.GetComponent<ChangeCity>().CloseMap();
            city2.GetComponent<ChangeCity>().CloseMap();
            city3.GetComponent<ChangeCity>().CloseMap();
            city4.GetComponent<ChangeCity>().CloseMap();

            if (number == 1)
            {
                city1.SetActive(true);
                city1.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 2)
            {
                city2.SetActive(true);
                city2.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 3)
            {
                city3.SetActive(true);
                city3.GetComponent<ChangeCity>().OpenMap();
            }
            if (number == 4)
            {
                city4.SetActive(true);
                city4.GetComponent<ChangeCity>().OpenMap();
            }
        }
    }

    /// <summary>
    /// Both selectable ghosts, along with their objects, are hidden first, and then the branch for
    /// the command shows the one for numberPlayer.
    /// </summary>
    public void NewGhost(string nextBack)
    {
        // A command equal to the previous one does nothing. Two "next" calls in a row therefore
        // advance only once, until a different command such as "this" or "back" runs.
        if(nextBack != oldNextBack)
        {
            Ghost2.SetActive(false);
            Ghost3.SetActive(false);
            GhostObject2.SetActive(false);
            GhostObject3.SetActive(false);

            if (nextBack == "this")
            {
                oldNextBack = "this";

                if (numberPlayer == 2)
                {
                    Ghost2.SetActive(true);
                    GhostObject2.SetActive(true);
                }
                if (numberPlayer == 3)
                {
                    Ghost3.SetActive(true);
                    GhostObject3.SetActive(true);
                }
            }

            if (nextBack == "clear")
            {
                oldNextBack = "clear";

                Ghost2.SetActive(false);
                Ghost3.SetActive(false);
                GhostObject2.SetActive(false);
                GhostObject3.SetActive(false);
            }

            if (nextBack == "next")
            {
                oldNextBack = "next";

                // The index wraps within 2..3. From 3, "next" gives 4, which becomes 2.
                numberPlayer = numberPlayer + 1;
                if (numberPlayer == 4)
                {
                    numberPlayer = 2;
                }

                if (numberPlayer == 2)
                {
                    Ghost2.SetActive(true);
                    GhostObject2.SetActive(true);
                }
                if (numberPlayer == 3)
                {
                    Ghost3.SetActive(true);
                    GhostObject3.SetActive(true);
                }
            }

            if (nextBack == "back")
            {
                oldNextBack = "back";

                // From 2, "back" gives 1, which becomes 3.
                numberPlayer = numberPlayer - 1;
                if (numberPlayer == 1)
                {
                    numberPlayer = 3;
                }

                if (numberPlayer == 2)
                {
                    Ghost2.SetActive(true);
                    GhostObject2.SetActive(true);
                }
                if (numberPlayer == 3)
                {
                    Ghost3.SetActive(true);
                    GhostObject3.SetActive(true);
                }
            }
        }
    }
}

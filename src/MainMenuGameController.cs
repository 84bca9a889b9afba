/*
 * Drives the main menu camera and panels. Start puts the camera at the origin and Update lifts it
 * to about 5.3 high; public methods called with string arguments then set a mode flag and a
 * deadline, and each frame the active mode eases the camera toward a fixed pose and shows its
 * panel once the deadline passes. StartNewGame and StartFastGame store the player choice in the
 * DontDestroy object and load a level scene after a delay, while sky tint and fog cycle through
 * five random colours.
 */
using UnityEngine;

public class MainMenuGameController : MonoBehaviour {

    /// <summary>
    /// When true, the ghost panel is never shown in ghost-selection mode.
    /// </summary>
    public bool shootTrailer;
    public float timeUp;
    Transform cameraTransform;
    public float smooth;
    public float smoothGhost;
    public GameObject choiseLavel;
    public GameObject choiseGhost;
    public GameObject mainMenu;
    /// <summary>
    /// Mode flags; the public methods clear the modes they replace, and each flag that stays set
    /// keeps moving the camera every frame.
    /// </summary>
    bool choiceLavelCamera;
    bool choiseGhostCamera;
    bool choiceLavelOfGhost;
    bool choiceMainMenu;
    bool startMenu;
    bool gameOn;
    /// <summary>
    /// Absolute times at which each mode's panel appears; each is the mode's smoothing value plus
    /// the current time, so one number serves as both the easing rate and the delay in seconds.
    /// </summary>
    float timechoiseLavel;
    float timechoiseLavelOfGhost;
    float timechoiseGhost;
    float timechoiseMainMenu;
    float timeGoGame;

    public Canvas canvas;
    public GameObject buttonGoLitel;
    public GameObject buttonGoMediumTown;
    public GameObject buttonGoLevel3;
    public GameObject buttonGoMoscow;

    string NameLavel;
    public GameObject dontDestroy;

    public Material sky;
    float timeNewSky;
    int numberColor;
    Color colorSky;
    Color colorSkyOld;
    Color colorFog;
    Color colorFogOld;
    float lerpRate;
    float lerpProgress;

    // Use this for initialization
    void Start () {
        startMenu = true;
        dontDestroy = GameObject.Find("DontDestroy");
        GameObject camera = GameObject.FindWithTag("Camera");
        cameraTransform = camera.GetComponent<Transform>();
        cameraTransform.position = new Vector3(0, 0, 0);
        cameraTransform.rotation = Quaternion.Euler(0, 0, 0);
	}
	
	// Update is called once per frame
	void Update () {
        // Rises at 4.89*timeUp units per second; e.g. timeUp 1 takes about 1.08 s to pass 5.3.
        if (cameraTransform.position.y < 5.3f && startMenu)
        {          
            cameraTransform.Translate(new Vector3(0, 4.89f, 0) * Time.deltaTime * timeUp);
        }

        if (choiceLavelCamera)
        {
            Vector3 newPosition = new Vector3(-0.4f, 5.33f, 0);
            Quaternion newRotation = Quaternion.Euler(0f, -38f, 0);
            // Slerp by deltaTime*smooth covers a fixed fraction of the remaining distance each
            // frame, so the camera eases in without quite arriving.
            cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, newRotation, Time.deltaTime * (smooth));
            cameraTransform.position = Vector3.Slerp(cameraTransform.position, newPosition, Time.deltaTime * smooth);
            if (timechoiseLavel<= Time.time)
            {
                choiseLavel.SetActive(true);
                // Ending startMenu stops the rise above for good.
                startMenu = false;
            }
        }
        if (choiseGhostCamera)
        {
            Vector3 newPosition = new Vector3(-38.8f, 1.9f, 10.5f);
            Quaternion newRotation = Quaternion.Euler(42, 0, 0);
            cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, newRotation, Time.deltaTime * (smoothGhost));
            cameraTransform.position = Vector3.Slerp(cameraTransform.position, newPosition, Time.deltaTime * smoothGhost);
            // Runs every frame after the deadline, so NewGhost("this") is called repeatedly while
            // this mode stays on.
            if (timechoiseGhost <= Time.time && !shootTrailer) {
                choiseGhost.SetActive(true);
                canvas.GetComponent<MainMenuUI>().NewGhost("this");
            }
        }
        if (choiceLavelOfGhost)
        {
            Vector3 newPosition = new Vector3(-0.4f, 5.33f, 0);
            Quaternion newRotation = Quaternion.Euler(0, -38f, 0);
            cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, newRotation, Time.deltaTime * (smoothGhost));
            cameraTransform.position = Vector3.Slerp(cameraTransform.position, newPosition, Time.deltaTime * smoothGhost);
            if (timechoiseLavelOfGhost <= Time.time)
            {
                choiseLavel.SetActive(true);
            }
        }

        if (choiceMainMenu)
        {
            Vector3 newPosition = new Vector3(0f, 5.33f, 0);
            Quaternion newRotation = Quaternion.Euler(0, 0, 0);
            cameraTransform.rotation = Quaternion.Slerp(cameraTransform.rotation, newRotation, Time.deltaTime * (smooth));
            cameraTransform.position = Vector3.Slerp(cameraTransform.position, newPosition, Time.deltaTime * smooth);
            if (timechoiseMainMenu <= Time.time)
            {
                mainMenu.SetActive(true);
                canvas.GetComponent<MainMenuUI>().ChoiseMainMenu();
            }
        }

        // timeGoGame 0 from StartFastGame makes the load happen on the next frame; the call
        // repeats each frame while gameOn holds.
        if (timeGoGame <= Time.time && gameOn)
        {
            Application.LoadLevel(NameLavel);
        }

        // Moves the camera toward (-38.8, -4.5, 25.1) while the level loads.
        if (gameOn)
        {
            Vector3 newPosition = new Vector3(-38.8f, -4.5f, 25.1f);
            cameraTransform.position = Vector3.Slerp(cameraTransform.position, newPosition, Time.deltaTime * 1.5f);
        }

        // Five index values map to five colour pairs; fog follows with no win check here.
        if (numberColor== 0)
        {
            colorSky = new Color(0.616f, 0.281f, 0.281f, 1);
            colorFog = new Color(0.178f, 0.165f, 0.22f, 1);
        }
        if (numberColor == 1)
        {
            colorSky = new Color(0.616f, 0.614f, 0.281f, 1);
            colorFog = new Color(0.196f, 0.188f, 0.2f, 1);
        }
        if (numberColor == 2)
        {
            colorSky = new Color(0.281f, 0.616f, 0.429f, 1);
            colorFog = new Color(0.165f, 0.213f, 0.22f, 1);
        }
        if (numberColor == 3)
        {
            colorSky = new Color(0.232f, 0.48f, 0.509f, 1);
            colorFog = new Color(0.224f, 0.243f, 0.29f, 1);
        }
        if (numberColor == 4)
        {
            colorSky = new Color(0.528f, 0.281f, 0.616f, 1);
            colorFog = new Color(0.165f, 0.179f, 0.22f, 1);
        }
        if (timeNewSky <= Time.time)
        {
            lerpProgress = 0;
            colorSkyOld = colorSky;
            colorFogOld = colorFog;
            // 0 to 4.99 truncated gives 0 to 4; each period lasts 9.5 to 12 s, and lerpRate makes
            // the blend finish just as the next colour is picked.
            numberColor = (int)UnityEngine.Random.Range(0, 4.99f);
            float t = UnityEngine.Random.Range(9.5f, 12f);
            timeNewSky = Time.time + t;
            lerpRate = 1 / t;
        }

        lerpProgress = lerpProgress + lerpRate * Time.deltaTime;
        sky.SetColor("_SkyTint", Color.Lerp(colorSkyOld, colorSky, lerpProgress));
        RenderSettings.fogColor = Color.Lerp(colorFogOld, colorFog, lerpProgress);
    }

    /// <summary>
    /// "to" opens level selection from the main menu; "back" returns to it from ghost selection and
    /// hides the ghost panel; other strings do nothing.
    /// </summary>
    public void ChoiceLavelCamera(string toOnBack)
    {
        if (toOnBack == "to")
        {
            timechoiseLavel = smooth;
            timechoiseLavel = timechoiseLavel + Time.time;
            choiceLavelCamera = true;
            choiceLavelOfGhost = false;
            choiceMainMenu = false;
            canvas.GetComponent<MainMenuUI>().NewLavel("this");
        }
        if (toOnBack == "back")
        {
            timechoiseLavelOfGhost = smoothGhost;
            timechoiseLavelOfGhost = timechoiseLavelOfGhost + Time.time;
            choiceLavelOfGhost = true;
            choiseGhostCamera = false;
            choiseGhost.SetActive(false);
        }
    }

    /// <summary>
    /// Switches to the ghost-selection view and shows only the go button for city "1" to "4"; other
    /// strings leave the buttons unchanged.
    /// </summary>
    public void ChoiseGhostCamera(string city)
    {
        timechoiseGhost = smoothGhost;
        timechoiseGhost = timechoiseGhost + Time.time;
        choiseGhostCamera = true;
        choiceLavelCamera = false;
        choiceLavelOfGhost = false;
            if (city == "1")
            {
                buttonGoMediumTown.SetActive(false);
                buttonGoLitel.SetActive(true);
                buttonGoLevel3.SetActive(false);
                buttonGoMoscow.SetActive(false);
            }
            if (city == "2")
            {
                buttonGoLitel.SetActive(false);
                buttonGoMediumTown.SetActive(true);
                buttonGoLevel3.SetActive(false);
                buttonGoMoscow.SetActive(false);
            }
            if (city == "3")
            {
                buttonGoLitel.SetActive(false);
                buttonGoMediumTown.SetActive(false);
                buttonGoLevel3.SetActive(true);
                buttonGoMoscow.SetActive(false);
            }
            if (city == "4")
            {
                buttonGoLitel.SetActive(false);
                buttonGoMediumTown.SetActive(false);
                buttonGoLevel3.SetActive(false);
                buttonGoMoscow.SetActive(true);
            }
    }

    /// <summary>
    /// Returns to the main menu pose and hides level selection; the main menu panel appears after
    /// smooth seconds.
    /// </summary>
    public void ChoiseMainMenu()
    {
        timechoiseMainMenu = smooth;
        timechoiseMainMenu = timechoiseMainMenu + Time.time;
        choiceMainMenu = true;
        choiseLavel.SetActive(false);
        choiceLavelCamera = false;
        choiceLavelOfGhost = false;
        canvas.GetComponent<MainMenuUI>().NewLavel("clear");
    }

    /// <summary>
    /// Copies the player pick from MainMenuUI into DontDestroy, which GameController reads to
    /// choose its ability, and loads the chosen scene 2 s later.
    /// </summary>
    public void StartNewGame(string nameCity)
    {
        dontDestroy.GetComponent<DontDestroy>().numberPlayer = canvas.GetComponent<MainMenuUI>().numberPlayer;
        dontDestroy.GetComponent<DontDestroy>().playerOn = true;

        timeGoGame = 2f;
        timeGoGame = timeGoGame + Time.time;
        gameOn = true;
        choiseGhost.SetActive(false);
        choiseGhostCamera = false;
        if (nameCity == "1")
        {
            NameLavel = "FirstLevel";
        }
        if (nameCity == "2")
        {
            NameLavel = "Paris";
        }
        if (nameCity == "3")
        {
            NameLavel = "Tokyo";
        }
        // The first time Moscow is chosen, adsShow is set, so GameController's Start shows an ad
        // and pauses that level; later visits skip it.
        if (nameCity == "4")
        {
            dontDestroy = GameObject.Find("DontDestroy");
            if (!dontDestroy.GetComponent<DontDestroy>().moscowOpen)
            {
                dontDestroy.GetComponent<DontDestroy>().moscowOpen = true;
                dontDestroy.GetComponent<DontDestroy>().adsShow = true;
            }
            NameLavel = "Moscow";
        }
    }

    /// <summary>
    /// Loads FirstLevel on the next frame with player 3, which GameController maps to the turbo
    /// ability.
    /// </summary>
    public void StartFastGame()
    {
        NameLavel = "FirstLevel";
        dontDestroy.GetComponent<DontDestroy>().numberPlayer = 3;
        dontDestroy.GetComponent<DontDestroy>().playerOn = true;
        timeGoGame = 0f;
        gameOn = true;
    }
}

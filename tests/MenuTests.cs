/*
 * Drives the main menu with typed commands, where a wait advances time and a click presses a named
 * button, then checks which named objects exist, the fade alpha, camera height, fog, scene name
 * and printed sound lines. Each test starts from a freshly started menu with the random seed
 * fixed, and the later ones wait 5 seconds first so the delayed panel is up before clicking.
 * Together they walk from the main panel to the city pages, the ghost choice, a loaded level and
 * back.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class MenuTests
{
    [Fact]
    public void MainMenuFadesInRaisesTheCameraAndShowsItsPanelAfterTheDelays()
    {
        Play.Menu();
        Image fade = Play.Find("FadePlane").GetComponent<Image>();
        Color fog = RenderSettings.fogColor;
        Play.Do("wait 0.5");
        // Half a second in, the fade plane must be partly transparent; by 3.5 seconds it must be
        // fully clear.
        Assert.InRange(fade.color.a, 0.3f, 0.7f);
        Play.Do("wait 3");
        Assert.Equal(0f, fade.color.a);
        Assert.True(GameObject.FindWithTag("Camera").transform.position.y >= 5.3f);
        // At 3.5 seconds the ghost and Play button are still hidden; they must appear by 4.9
        // seconds.
        Assert.Null(Play.Find("FlyingGhost"));
        Assert.Null(Play.Find("Play"));
        Play.Do("wait 1.4");
        Assert.NotNull(Play.Find("FlyingGhost"));
        Assert.NotNull(Play.Find("Play"));
        Assert.NotEqual(fog, RenderSettings.fogColor);
        // The console is captured from the start of Play.Menu, so this counts whole printed lines
        // and proves the music started exactly once.
        Assert.Equal(1, Play.Printed("sound: MenuMusic"));
        Assert.NotNull(Play.Find("DontDestroy"));
    }

    [Fact]
    public void CitiesPageRoundBothWaysAndToMainMenuGoesBack()
    {
        Play.Menu();
        Play.Do("wait 5", "click Play", "wait 1.1");
        Assert.NotNull(Play.Find("ButtonLitel"));
        Assert.Null(Play.Find("Play"));
        // Going back from the first city wraps round to city 4, and the first city's model is
        // removed while City4 sits high above the scene.
        Play.Do("click BackCity", "wait 2.1");
        Assert.NotNull(Play.Find("ButtonCity4"));
        Assert.Null(Play.Find("ButtonLitel"));
        Assert.Null(Play.Find("City1"));
        Assert.True(Play.Find("City4").transform.position.y > 55);
        // Next from city 4 wraps forward to the first city, and after only 0.1 seconds its button
        // is already up.
        Play.Do("click NextCity", "wait 0.1");
        Assert.NotNull(Play.Find("ButtonLitel"));
        Assert.Null(Play.Find("ButtonCity4"));
        Play.Do("click ToMainMenu", "wait 1.1");
        Assert.NotNull(Play.Find("Play"));
        Assert.Null(Play.Find("NextCity"));
    }

    [Fact]
    public void ClearKeepsTheCityThatThisReopens()
    {
        Play.Menu();
        Play.Do("wait 5", "click Play", "wait 1.1", "click BackCity", "wait 0.1", "click ToMainMenu", "wait 2.1");
        // Leaving for the main menu removes City4, yet pressing Play again reopens city 4 rather
        // than the first city.
        Assert.Null(Play.Find("City4"));
        Play.Do("click Play", "wait 1.1");
        Assert.NotNull(Play.Find("City4"));
        Assert.NotNull(Play.Find("ButtonCity4"));
    }

    [Fact]
    public void ACityButtonOpensTheGhostChoiceWhereARepeatedCommandIsIgnored()
    {
        Play.Menu();
        // No wait is needed between NextCity and the city button; city 2 opens the ghost choice
        // showing Ghost2.
        Play.Do("wait 5", "click Play", "wait 1.1", "click NextCity", "click ButtonCity2", "wait 1.1");
        Assert.NotNull(Play.Find("ButtonGoMediumTown"));
        Assert.Null(Play.Find("ButtonGoLitel"));
        Assert.NotNull(Play.Find("Ghost2"));
        MainMenuUI ui = Play.Get<MainMenuUI>();
        Play.Do("click NextGhost", "click NextGhost");
        // Two NextGhost clicks in a row raise numberPlayer from 2 only to 3.
        Assert.Equal(3, ui.numberPlayer);
        Assert.NotNull(Play.Find("Ghost3"));
        Assert.Null(Play.Find("Ghost2"));
        Play.Do("click BackGhost");
        Assert.Equal(2, ui.numberPlayer);
        Play.Do("click ToCities", "wait 1.1");
        Assert.Null(Play.Find("GhostChoice"));
        Assert.NotNull(Play.Find("ButtonCity2"));
    }

    [Fact]
    public void AGoButtonLoadsTheCityWithTheGhostAndOneDontDestroyIsLeftBackInTheMenu()
    {
        Play.Menu();
        Play.Do("wait 5", "click Play", "wait 1.1", "click NextCity", "click ButtonCity2", "wait 1.1", "click ButtonGoMediumTown", "wait 1");
        Assert.Equal("mainMenu", Engine.Scene);
        // One second after Go, the scene is still the menu and the fade is about half way.
        Assert.InRange(Play.Find("FadePlane").GetComponent<Image>().color.a, 0.4f, 0.6f);
        Play.Do("wait 1.1");
        Assert.Equal("Paris", Engine.Scene);
        // The chosen ghost number reaches the new scene through the DontDestroy object.
        Assert.Equal(2, Play.Get<DontDestroy>().numberPlayer);
        Play.Do("wait 0.1");
        Assert.Null(Play.Find("/Player/Shot Spawn/Shark"));
        Assert.NotNull(Play.Find("/Player/Shot Spawn/Walrus"));
        // Zero health ends the run, after which the MainMenu button appears and leads back to the
        // menu scene.
        Play.Ghost.health = 0;
        Play.Do("wait 2.2", "click MainMenu", "wait 0.1");
        Assert.Equal("mainMenu", Engine.Scene);
        // Returning must leave exactly one DontDestroy object, not one per visit.
        Assert.Single(Object.FindObjectsOfType<DontDestroy>());
    }

    [Fact]
    public void FastGameLoadsFirstLevelWithGhost3()
    {
        Play.FastGame();
        Assert.Equal("FirstLevel", Engine.Scene);
        Assert.Null(Play.Find("/Player/Shot Spawn/Walrus"));
        // FastGame picks ghost 3, whose shot spawn carries Shark rather than Walrus.
        Assert.NotNull(Play.Find("/Player/Shot Spawn/Shark"));
        Assert.Equal("turbo", Play.Text("MagicName"));
    }
}

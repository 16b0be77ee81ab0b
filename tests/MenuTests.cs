/*
 * Checks the main menu and the credits scene. In the menu, the first click only brings up the
 * buttons, and each button acts 50 frames after it is pressed. In the credits scene, any click or
 * the return button leads back to the menu.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
    [Fact]
    public void ShowsTheButtonsOnAClickAndStartsTheLevelASecondAfterTheSound()
    {
        Scenes.Open("Menu_main");
        Scenes.Click("Start");
        Engine.Frame();
        // The first click only shows the buttons, so no sound plays yet.
        Assert.False(Scenes.Menu.AudioS.isPlaying);
        Scenes.Click("Start");
        Assert.True(Scenes.Menu.AudioS.isPlaying);
        // After 49 frames the scene is still the menu; the 50th frame, the test name's one second,
        // loads Level1.
        World.Run(49);
        Assert.Equal("Menu_main", Engine.ActiveScene);
        Engine.Frame();
        Assert.Equal("Level1", Engine.ActiveScene);
    }

    [Fact]
    public void OpensTheCreditsAndQuitsASecondLater()
    {
        Scenes.Open("Menu_main");
        // A click in the world brings up the buttons before Credits or Quit can be pressed.
        Scenes.ClickWorld(0, 0);
        Engine.Frame();
        Scenes.Click("Credits");
        World.Run(50);
        Assert.Equal("Credit_Scene", Engine.ActiveScene);

        Scenes.Open("Menu_main");
        Scenes.ClickWorld(0, 0);
        Engine.Frame();
        Scenes.Click("Quit");
        // Quitting follows the same 50-frame delay as starting the level.
        World.Run(49);
        Assert.False(Engine.QuitRequested);
        Engine.Frame();
        Assert.True(Engine.QuitRequested);
    }

    [Fact]
    public void GoesBackToTheMenuOnAnyClickOrTheReturnButton()
    {
        Scenes.Open("Credit_Scene");
        Scenes.ClickWorld(0, 0);
        Engine.Frame();
        Assert.Equal("Menu_main", Engine.ActiveScene);

        Scenes.Open("Credit_Scene");
        Scenes.New<Retour_script>("Back").Retour();
        Engine.Frame();
        Assert.Equal("Menu_main", Engine.ActiveScene);
    }
}

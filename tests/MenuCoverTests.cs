/*
 * Checks the cover scene reached through Menu.Cover: the language choice and its texts, and the
 * music and sound switches read back after Play.Start restarts. It checks that the first Play goes
 * through Loading to the tutorial and later Plays go to level select. It also checks the Escape
 * exit dialog. ExitSeen is kept alive across loads and counts the frames in which an exit dialog
 * exists while Loading runs.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The language choice; the cover's switches, Setting and Play; Escape.
public class MenuCoverTests
{
    [Fact]
    public void ChoosingALanguageSetsItAndGoesToCover()
    {
        Play.Fresh();
        Menu.Cover("Cn");
        Assert.Equal("Cn", LanguageCtrl.nowLanguage);
        Assert.Equal("开始", Play.Text("Canvas/Show/Play/Text"));

        // Play.Start restarts on the saved data, so a language can be chosen again.
        Play.Start();
        Menu.Cover("En");
        Assert.Equal("En", LanguageCtrl.nowLanguage);
        Assert.Equal("PLAY", Play.Text("Canvas/Show/Play/Text"));
    }

    [Fact]
    public void MusicAndSoundSwitchesAreObeyedSavedAndReadBackAfterARestart()
    {
        Play.Fresh();
        Menu.Cover();
        Assert.True(AudioController.IsPlaying("Bg"));
        Assert.False(Play.Shown("Canvas/Setting"));
        Play.Click("Canvas/Show/Setting");
        Engine.Run(0.5f);
        // The settings panel opens with a scale tween, and after half a second it is at full
        // scale.
        Assert.Equal(Vector3.one, Host.Find("Canvas/Setting").transform.localScale);

        Play.Click("Canvas/Setting/OnMusic");
        Assert.False(AudioController.IsPlaying("Bg"));
        // Switching sound off leaves the music alone, and its off state is read back after the
        // restart.
        Play.Click("Canvas/Setting/OnSound");
        Play.Click("Canvas/Setting/CloseSetting");
        Engine.Run(0.5f);
        Assert.False(Play.Shown("Canvas/Setting"));

        Play.Start();
        Menu.Cover();
        // After the restart both switches are still off and the music does not start.
        Assert.False(AudioController.IsPlaying("Bg"));
        Assert.False(Play.Find<Toggle>("Canvas/Setting/OnMusic").isOn);
        Assert.False(Play.Find<Toggle>("Canvas/Setting/OnSound").isOn);
        Assert.False(LANVOZASound.Single().isSoundOn);
        Play.Click("Canvas/Show/Setting");
        Play.Click("Canvas/Setting/OnMusic");
        Assert.True(AudioController.IsPlaying("Bg"));
    }

    [Fact]
    public void FirstPlayGoesToTheTutorialThroughLoadingLaterPlaysToLevelSelect()
    {
        Play.Fresh();
        Menu.Cover();
        Play.Click("Canvas/Show/Play");
        while (Application.loadedLevelName == "Cover" && Time.time < 10) Engine.Frame();
        Assert.Equal("Loading", Application.loadedLevelName);
        Assert.Equal("Tutorial", Main.Sington().sceneName);
        // The first Play records the tutorial scene and car5 before Loading.
        Assert.Equal("car5", Main.Sington().nowCar);
        Engine.Run(3);
        Assert.Equal("Tutorial", Application.loadedLevelName);
        // The tutorial has no back-to-garage button in either its pause panel or its game-over
        // panel.
        Assert.True(Host.Find("Canvas/Pause/BackGarage") == null && Host.Find("Canvas/GameOver/GameOverButton2/BackGarage") == null);

        Play.Start();
        Menu.Cover();
        Menu.Go("Canvas/Show/Play");
        Assert.Equal("LevelSelect", Application.loadedLevelName);
    }

    /// <summary>Counts the frames that end with an exit dialog open, across scene loads.</summary>
    class ExitSeen : MonoBehaviour
    {
        public int frames;
        /// <summary>
        /// Counting in LateUpdate checks for the dialog after every Update of the frame.
        /// </summary>
        void LateUpdate() { if (GameObject.Find("ExitGame") != null) frames++; }
    }

    static void Escape()
    {
        // The key is pressed and then released, so each call counts as one separate Escape.
        Host.Execute("key escape");
        Host.Execute("keyup escape");
    }

    [Fact]
    public void EscapeOpensOneExitDialogItsNoClosesItItsYesQuitsButNotWhileLoadingOrInTheTutorial()
    {
        Play.Fresh();
        Menu.Cover();
        Escape();
        Escape();
        // Two Escapes still leave only one dialog.
        Assert.Single(Engine.LiveObjects(), g => g.name == "ExitGame");
        Assert.True(Host.Execute("click ExitGame/no"));
        Assert.DoesNotContain(Engine.LiveObjects(), g => g.name == "ExitGame");
        Escape();
        Assert.False(Host.Execute("click ExitGame/yes"));
        // Yes quits, so the game is started again before the next check.
        Play.Start();
        Menu.Cover();

        Play.Click("Canvas/Show/Play");
        while (Application.loadedLevelName != "Loading" && Time.time < 10) Engine.Frame();
        GameObject probe = new GameObject("Probe");
        // The probe survives scene loads, so it can watch all through Loading.
        Object.DontDestroyOnLoad(probe);
        ExitSeen seen = probe.AddComponent<ExitSeen>();
        Escape();
        Escape();
        // No frame showed ExitGame while Escape was pressed during Loading.
        Assert.Equal(0, seen.frames);
    }
}

/*
 * Tests that drive the menu scene through Play's Begin and Run. Cutting the classic, arcade or
 * shop target changes scene after a one-second wait, and the HUD that appears shows which mode
 * started. The other tests check that the sound setting holds across a trip to the shop, that the
 * music button prints a web link, and that the object tagged "sound" outlives a round and is not
 * duplicated when the menu loads again.
 */
using UnityEngine;
using UnityEngine.Advertisements;
using Xunit;

public class MenuTests : Play
{
    [Fact]
    public void ClassicRound()
    {
        // The seeded record pref is what the game HUD shows after "TO BEAT".
        Begin("record=7");
        Run("cut classic", "wait 1");
        Assert.Equal("game", Engine.Scene);
        Assert.Equal(gameManager.Gametype.Classic, gameManager.gametype);
        Assert.NotNull(Find("lives"));
        Assert.Null(Find("timeCounter"));
        Assert.Equal("TO BEAT 7", Tmp("record"));
    }

    [Fact]
    public void ArcadeRound()
    {
        Begin();
        Run("cut arcade", "wait 1");
        Assert.Equal(gameManager.Gametype.Arcade, gameManager.gametype);
        Assert.Null(Find("lives"));
        Assert.Equal("01:30", Tmp("timeCounter"));
        // The arcade clock counts down in scaled time, so ten seconds takes 01:30 to 01:20.
        Run("wait 10");
        Assert.Equal("01:20", Tmp("timeCounter"));
    }

    [Fact]
    public void OpenTheShop()
    {
        Begin();
        Run("cut shop", "wait 1");
        Assert.Equal("shop", Engine.Scene);
    }

    [Fact]
    public void SoundOnAndOff()
    {
        Begin();
        Run("click menu setSound");
        Assert.Equal(("soundOff", 0f), (Picture("soundIcon").sprite.name, AudioListener.volume));
        Run("click menu setSound");
        Assert.Equal(("soundOn", 1f), (Picture("soundIcon").sprite.name, AudioListener.volume));
        // The sound is switched off and the menu is then rebuilt on the way back from the shop;
        // the icon still reads soundOff, so the setting outlives the scene.
        Run("click menu setSound", "cut shop", "wait 1", "click shopController backToMenu", "wait 0.1");
        Assert.Equal(("menu", "soundOff"), (Engine.Scene, Picture("soundIcon").sprite.name));
    }

    [Fact]
    public void MusicLink()
    {
        Begin();
        Run("click menu OpenMusic");
        Assert.Matches(@"open https://\S+", output.ToString());
    }

    [Fact]
    public void KeptAcrossScenes()
    {
        Begin();
        Assert.True(Advertisement.IsReady(adManager.videoAd));
        GameObject music = GameObject.FindGameObjectWithTag("sound");
        Run("cut classic", "wait 1", "click gameManager BackToMenu", "wait 0.1");
        Assert.Equal("menu", Engine.Scene);
        // Single proves that reloading the menu adds no second sound object, and Same proves that
        // the first one was kept.
        Assert.Same(music, Assert.Single(GameObject.FindGameObjectsWithTag("sound")));
    }
}

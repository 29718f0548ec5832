/*
 * Checks single branches, each by setting state directly and then running a few frames: a locked
 * level button, the unlocking cap, the fail conditions, timer formatting, joystick speed bands and
 * skin ids out of range.
 */
using UnityEngine;
using Xunit;

/// <summary>The rules that the jobs rest on, each a branch that no job test takes.</summary>
public class RuleTests : GameTest
{
    [Fact]
    public void ALockedLevelButtonDoesNothing()
    {
        Host.Start();
        Run("tap Play", "tap Select", "tap Select", "tap Level2");
        Assert.Equal("LevelSelection", Engine.SceneName);
        Assert.Equal(0, PlayerPrefs.GetInt("SelectedLevel"));
    }

    [Theory]
    [InlineData(1, 5, 5)]
    [InlineData(10, 10, 10)]
    public void AWinNeverLowersProgressNorStoresBeyondTen(int level, int unlocked, int expected)
    {
        PlayerPrefs.SetInt("UnlockedLevels", unlocked);
        StartLevel(level);
        // Setting the counts to the level's own targets makes the next frame a win.
        StaticVariables.CarrotCountPony = Main.NoofCarrotsPony;
        StaticVariables.CarrotCountHorse = Main.NoofCarrotsHorse;
        Run("frames 1");
        Assert.Equal(expected, PlayerPrefs.GetInt("UnlockedLevels"));
    }

    [Theory]
    [InlineData(0, 1, 0.5f, true)]
    [InlineData(1, 0, 0.5f, true)]
    [InlineData(2, 0, 30, true)]
    [InlineData(0, 2, 30, true)]
    [InlineData(0, 0, 30, false)]
    public void ALevelFailsOnTimeOutShortOfATargetOrOnACountOverIt(int pony, int horse, float time, bool fails)
    {
        StartLevel(1);
        Main.targetTime = time;
        StaticVariables.CarrotCountPony = pony;
        StaticVariables.CarrotCountHorse = horse;
        Run("wait 1");
        Assert.Equal(fails, Obj("ObjFail").activeSelf);
        Assert.Equal(fails, Output.Contains("ad: AdMob"));
    }

    [Fact]
    public void TheTimerShowsMinutesAndSeconds()
    {
        StartLevel(1);
        // 605.5 seconds are 10 minutes and 5.5 seconds; the half second is dropped, giving 10:05.
        Main.targetTime = 605.5f;
        Run("frames 1");
        Assert.Equal("10:05", Obj("TimeText").GetComponent<TextMesh>().text);
    }

    [Theory]
    [InlineData(110, "Trot", 0.25f)]
    [InlineData(125, "Trot", 0.75f)]
    [InlineData(150, "Gallop", 1.5f)]
    [InlineData(50, "Trot", -20)]
    public void TheJoystickHasSpeedBandsAndBacksUp(float y, string clip, float distance)
    {
        StartLevel(1);
        Run("press 150 100", "drag 150 " + y, "wait 1");
        Assert.True(Obj("Pony").animation.IsPlaying(clip));
        Assert.Equal(distance, Obj("Pony").transform.position.z, 0.4f);
    }

    [Fact]
    public void AnIdOutsideItsRangeKeepsTheMaterialsTexture()
    {
        // Pony ids run from 1 to 4 and horse ids from 1 to 3, so 5 and 0 fall outside and leave
        // both textures null.
        StaticVariables.PonyId = 5;
        StaticVariables.HorseId = 0;
        StartLevel(1);
        Assert.Null(Obj("PonyMesh").GetComponent<Renderer>().material.mainTexture);
        Assert.Null(Obj("HorseMesh").GetComponent<Renderer>().material.mainTexture);
    }
}

/*
 * Plays each feature of the game end to end through Host commands typed as a user would, then
 * checks scene names, object activity, sprites, texts, stored preferences, StaticVariables and the
 * captured print output. Every test enters through Host.Start or the base class's StartLevel, so
 * it begins at the main menu with the fresh preferences file and statics that GameTest gives it.
 * Commands run in order, and later assertions depend on the state that earlier ones leave, so the
 * steps within a test cannot be reordered freely. Several checks follow a "frames 1" step, which
 * lets one more frame pass before the state is read.
 */
using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>One test a job, played from the start as a user types it.</summary>
public class JobTests : GameTest
{
    [Fact]
    public void MainMenuShowsItsAdTogglesSoundAndPlays()
    {
        Host.Start();
        // Startup is expected to print the ad-network call, then the ad, then the looping music,
        // in exactly this order.
        Assert.Contains("LoadAdNetworks called\nad: Unity Ads\naudio: play Music (loop)", Output);
        // Sound is tapped before RateUs, so the output must end with the music stopping, followed
        // by the store page being opened.
        Run("tap Sound", "tap RateUs");
        Assert.False(StaticVariables.soundsEnabled);
        Assert.Equal("SoundOff", Obj("Sound").GetComponent<SpriteRenderer>().sprite.name);
        Assert.EndsWith("audio: stop\nopen url: https://play.google.com/store/apps/details?id=com.example.pony.horse.simulator.kids\n", Output);
        // A second tap turns sound back on and restarts the looping music.
        Run("tap Sound");
        Assert.Equal("Sound", Obj("Sound").GetComponent<SpriteRenderer>().sprite.name);
        Assert.EndsWith("audio: play Music (loop)\n", Output);
        // Escape only sets the quit flag, and the scene stays, so Play still works afterwards.
        Run("key escape");
        Assert.True(Engine.QuitRequested);
        Run("tap Play");
        Assert.Equal("PonySelection", Engine.SceneName);
    }

    [Fact]
    public void PonyPickerStepsWithinOneToFour()
    {
        Host.Start();
        Run("tap Play", "frames 1");
        // On entering the picker the first pony is selected, so Backward is expected to be hidden.
        Assert.False(Obj("Backward").activeSelf);
        // Three Forward taps go from pony 1 to pony 4, the last allowed, where Forward hides.
        Run("tap Forward", "tap Forward", "tap Forward", "frames 1");
        Assert.Equal(4, StaticVariables.PonyId);
        Assert.False(Obj("Forward").activeSelf);
        // Ten seconds let the camera settle. A precision of 0 rounds z to a whole number before it
        // is compared with 230.
        Run("wait 10");
        Assert.Equal(230, Obj("MainCamera").transform.localPosition.z, 0);
        Run("tap Back");
        Assert.Equal("MainMenuScene", Engine.SceneName);
        // Back returns to the menu, and Play followed by Select then moves on from the pony picker
        // to the horse picker.
        Run("tap Play", "tap Select");
        Assert.Equal("HorseSelection", Engine.SceneName);
    }

    [Fact]
    public void HorsePickerStepsWithinOneToThree()
    {
        Host.Start();
        // Two Forward taps go from horse 1 to horse 3, the top of its range.
        Run("tap Play", "tap Select", "tap Forward", "tap Forward", "frames 1");
        Assert.Equal(3, StaticVariables.HorseId);
        Assert.False(Obj("Forward").activeSelf);
        // One Backward step gives horse 2, whose camera spot is expected at z 240 once ten seconds
        // have passed.
        Run("tap Backward", "wait 10");
        Assert.Equal(2, StaticVariables.HorseId);
        Assert.Equal(240, Obj("MainCamera").transform.localPosition.z, 0);
        Run("tap Back");
        Assert.Equal("PonySelection", Engine.SceneName);
        // Back leads to the pony picker, so two Selects are needed to reach the level picker.
        Run("tap Select", "tap Select");
        Assert.Equal("LevelSelection", Engine.SceneName);
    }

    [Fact]
    public void LevelPickerOpensUnlockedLevels()
    {
        Host.Start();
        Run("tap Play", "tap Select", "tap Select", "frames 1");
        // Music play lines are removed first, so the check holds whether or not the music restarts
        // on a scene change.
        Assert.EndsWith("scene: LevelSelection\nad: StartApp interstitial\n", Output.Replace("audio: play Music (loop)\n", ""));
        // With a fresh preferences file the first level counts as unlocked, while level 2 stays
        // covered with its collider off.
        Assert.Equal(1, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.False(Obj("Cover1").activeSelf);
        Assert.True(Obj("Cover2").activeSelf);
        Assert.False(Obj("Level2").GetComponent<BoxCollider>().enabled);
        Run("tap Back");
        Assert.Equal("HorseSelection", Engine.SceneName);
        // Picking an unlocked level loads it and stores its number as SelectedLevel.
        Run("tap Select", "tap Level1");
        Assert.Equal("Level1", Engine.SceneName);
        Assert.Equal(1, PlayerPrefs.GetInt("SelectedLevel"));
    }

    [Fact]
    public void LevelCountsDownAndAWinUnlocksTheNext()
    {
        // A count left over from an earlier game must be reset to 0 when the level starts.
        StaticVariables.CarrotCountPony = 3;
        StartLevel(1);
        Assert.Equal(0, StaticVariables.CarrotCountPony);
        // Two seconds in, the countdown is expected to read 00:32.
        Run("wait 2");
        Assert.Equal("00:32", Obj("TimeText").GetComponent<TextMesh>().text);
        // One carrot each meets level 1's targets. StartLevel stored 1 as unlocked, so the win
        // raises it to 2 and shows an AdMob interstitial within that frame.
        StaticVariables.CarrotCountPony = StaticVariables.CarrotCountHorse = 1;
        Run("frames 1");
        Assert.Equal("1", Obj("CarrotTextPony").GetComponent<TextMesh>().text);
        Assert.Equal(2, PlayerPrefs.GetInt("UnlockedLevels"));
        Assert.EndsWith("ad: AdMob interstitial YOUR_ADMOB_INTERSTITIAL_UNIT_ID\n", Output);
        // The success panel waits: it is still hidden at once, and it appears only after another
        // second, with the buttons and bars hidden.
        Assert.False(Obj("ObjSuccess").activeSelf);
        Run("wait 1", "frames 1");
        Assert.True(Obj("ObjSuccess").activeSelf);
        Assert.False(Obj("Buttons").activeSelf);
        Assert.False(Obj("Bars").activeSelf);
    }

    [Fact]
    public void SwitchHorseHandsControlOver()
    {
        StartLevel(1);
        // The horse's controls start enabled and are turned off within the first second.
        Assert.True(Obj("Horse").GetComponent<ClickListenersHorse>().enabled);
        Run("wait 1");
        Assert.False(Obj("Horse").GetComponent<ClickListenersHorse>().enabled);
        // Each tap flips control. The first tap hands it to the horse, with HorseSwitch false and
        // the PonyCome sprite; the second gives it back, with HorseSwitch true and HorseCome, and
        // both animals are then idle.
        Run("tap SwitchHorse");
        Assert.False(StaticVariables.HorseSwitch);
        Assert.False(Obj("Pony").GetComponent<ClickListeners>().enabled);
        Assert.True(Obj("Horse").GetComponent<ClickListenersHorse>().enabled);
        Assert.Equal("PonyCome", Obj("SwitchHorse").GetComponent<SpriteRenderer>().sprite.name);
        Run("tap SwitchHorse");
        Assert.True(StaticVariables.HorseSwitch);
        Assert.True(Obj("Pony").GetComponent<ClickListeners>().enabled);
        Assert.Equal("HorseCome", Obj("SwitchHorse").GetComponent<SpriteRenderer>().sprite.name);
        Assert.True(Obj("Pony").animation.IsPlaying("Idle") && Obj("Horse").animation.IsPlaying("Idle"));
    }

    [Fact]
    public void PickedSkinsDressTheAnimals()
    {
        Host.Start();
        // One Forward on the pony picker and two on the horse picker, then straight into level 1
        // without going through StartLevel.
        Run("tap Play", "tap Forward", "tap Select", "tap Forward", "tap Forward", "tap Select", "tap Level1");
        Assert.Equal("ponyTexture_02", Obj("PonyMesh").GetComponent<Renderer>().material.mainTexture.name);
        Assert.Equal("horseTexture_02", Obj("HorseMesh").GetComponent<Renderer>().material.mainTexture.name);
    }

    [Fact]
    public void JumpPlaysWhileMoving()
    {
        StartLevel(1);
        // Space while standing still must not start a jump.
        Run("key space");
        Assert.False(Obj("Pony").animation.IsPlaying("Jump"));
        // Pressing at y 100 and dragging to 150 moves the pony, so the jump button works. The jump
        // plays at speed 1.3, and its button stays disabled until the jump ends.
        Run("press 150 100", "drag 150 150", "tap JumpButton", "release");
        Assert.True(Obj("Pony").animation.IsPlaying("Jump"));
        Assert.Equal(1.3f, Obj("Pony").animation["Jump"].speed);
        Assert.False(Obj("JumpButton").GetComponent<BoxCollider>().enabled);
        // After a second the jump has ended, the button is back and the pony stands idle. Space
        // while moving then jumps as well.
        Run("wait 1");
        Assert.True(Obj("JumpButton").GetComponent<BoxCollider>().enabled);
        Assert.True(Obj("Pony").animation.IsPlaying("Idle"));
        Run("press 150 100", "drag 150 150", "key space");
        Assert.True(Obj("Pony").animation.IsPlaying("Jump"));
    }

    [Fact]
    public void PauseHidesControlsUntilClosed()
    {
        StartLevel(1);
        // Pausing plays the click sound before a StartApp interstitial and hides the controls,
        // jump and pause buttons.
        Run("tap Pause", "frames 1");
        Assert.Contains("audio: sound Click\nad: StartApp interstitial", Output);
        Assert.True(Obj("PauseObj").activeSelf);
        Assert.False(Obj("Controls").activeSelf || Obj("JumpButton").activeSelf || Obj("Pause").activeSelf);
        // The timer text must stay unchanged across two seconds of pause.
        string time = Obj("TimeText").GetComponent<TextMesh>().text;
        Run("wait 2");
        Assert.Equal(time, Obj("TimeText").GetComponent<TextMesh>().text);
        Run("tap NotNowButton", "frames 1");
        Assert.False(Obj("PauseObj").activeSelf);
        Assert.True(Obj("Controls").activeSelf);
        // Restart reloads Level1 and clears a carrot count collected before it.
        StaticVariables.CarrotCountPony = 1;
        Run("tap Pause", "tap Restart", "frames 1");
        Assert.Equal("Level1", Engine.SceneName);
        Assert.Equal(0, StaticVariables.CarrotCountPony);
        // The pause flag is forced on to check that going to the main menu clears it.
        StaticVariables.game_Pause = true;
        Run("tap NotNowButton", "tap Pause", "tap MainMenuButton");
        Assert.Equal("MainMenuScene", Engine.SceneName);
        Assert.False(StaticVariables.game_Pause);
    }

    [Fact]
    public void TouchJoystickDrivesThePony()
    {
        // The argument turns on the touch joystick. Dragging a finger 100 pixels up raises the
        // joystick from its rest height of 0.2 to 0.3, and one second of gallop takes the pony to
        // a z between 2.2 and 2.4.
        StartLevel(1, "--touch-joystick");
        Run("touch 150 100", "move 150 200", "wait 1");
        Assert.True(StaticVariables.isTouch);
        Assert.Equal(0.3f, Obj("JoyStick").transform.position.y, 3);
        Assert.True(Obj("Pony").animation.IsPlaying("Gallop"));
        Assert.InRange(Obj("Pony").transform.position.z, 2.2f, 2.4f);
        // Lifting the finger returns the joystick to 0.2 and stops the pony in idle.
        Run("lift", "frames 1");
        Assert.Equal(0.2f, Obj("JoyStick").transform.position.y, 3);
        Assert.True(Obj("Pony").animation.IsPlaying("Idle"));
        Assert.False(StaticVariables.isHorseMoving);
        // The second finger holds the joystick while the first lifts.
        Run("touch 600 300 0", "touch 150 100 1", "move 150 200 1", "lift 0", "frames 1");
        // The trailing number in each touch command is the finger id, here 0 and 1.
        Assert.Equal(0.3f, Obj("JoyStick").transform.position.y, 3);
    }

    [Fact]
    public void MouseJoystickDragsOnDesktopAndFollowsTheFingerOnAndroid()
    {
        // With the mouse, a 150 pixel drag holds the joystick at 0.3, and the pony covers about
        // 1.5 units in one second. Release alone, without an extra frame, resets it.
        StartLevel(1);
        Run("press 150 100", "drag 150 250", "wait 1");
        Assert.Equal(0.3f, Obj("JoyStick").transform.position.y, 3);
        Assert.Equal(1.5f, Obj("Pony").transform.position.z, 1);
        Run("release");
        Assert.Equal(0.2f, Obj("JoyStick").transform.position.y, 3);
        Assert.True(Obj("Pony").animation.IsPlaying("Idle"));

        // A second StartLevel in the same test restarts the game as on Android. There a touch
        // moved only 50 pixels is expected to gallop, and lifting stops the pony.
        StartLevel(1, "--android");
        Run("touch 150 100", "move 150 150", "wait 1");
        Assert.Equal(0.3f, Obj("JoyStick").transform.position.y, 3);
        Assert.True(Obj("Pony").animation.IsPlaying("Gallop"));
        Run("lift");
        Assert.Equal(0.2f, Obj("JoyStick").transform.position.y, 3);
        Assert.True(Obj("Pony").animation.IsPlaying("Idle"));
        Assert.False(StaticVariables.isHorseMoving);
    }

    [Fact]
    public void EachAnimalCollectsItsOwnCarrots()
    {
        // Two seconds of walking reach the pony's first carrot. Collecting it plays the carrot
        // sound and destroys the carrot, so Find returns null.
        StartLevel(1);
        Run("press 150 100", "drag 150 150", "wait 2", "release");
        Assert.Equal(1, StaticVariables.CarrotCountPony);
        Assert.EndsWith("audio: sound Carrot\n", Output);
        Assert.Null(Obj("PonyCarrot1"));
        // After switching, the same walk collects the horse's carrot into the horse's own count.
        Run("tap SwitchHorse", "press 150 100", "drag 150 150", "wait 2", "release");
        Assert.Equal(1, StaticVariables.CarrotCountHorse);
        Assert.Null(Obj("HorseCarrot1"));
    }

    [Fact]
    public void CamerasFollowTheActiveAnimalAndOrbitOnADrag()
    {
        StartLevel(1);
        var camera = Obj("MainCamera");
        // The follow camera targets the pivot of whichever animal is in control.
        Assert.Same(Obj("PonyPivot").transform, camera.GetComponent<SmoothFollowCS>().target);
        Run("tap SwitchHorse");
        Assert.Same(Obj("HorsePivot").transform, camera.GetComponent<SmoothFollowCS>().target);
        // A touch dragged 50 pixels sideways counts as a screen touch and swaps the follow camera
        // for the orbit camera. After two seconds the yaw reads 60 degrees, with the camera about
        // 10 units from the pony pivot.
        Run("touch 600 300", "move 650 300", "frames 1");
        Assert.True(StaticVariables.isTouchScreen);
        Assert.False(camera.GetComponent<SmoothFollowCS>().enabled);
        Assert.True(camera.GetComponent<OrbitCamera>().enabled);
        Run("wait 2");
        Assert.Equal(60, camera.transform.eulerAngles.y, 0);
        Assert.Equal(10, Vector3.Distance(camera.transform.position, Obj("PonyPivot").transform.position), 1);
        // A drag far past the pitch limit, then back by 30 degrees.
        Run("move 650 0", "move 650 50", "wait 2");
        // The pitch is expected to settle at 50 degrees.
        Assert.Equal(50, camera.transform.eulerAngles.x, 0);
    }

    [Fact]
    public void DecorationsSwingBetweenMinusAndPlus45()
    {
        // eulerAngles reports 0 to 360, so a swing to the negative side reads near 360. At 0.9
        // seconds a value of 315 to 340 means -45 to -20, and a second later the flower is between
        // 0 and 45.
        StartLevel(1);
        Run("wait 0.9");
        float z = Obj("Flower").transform.eulerAngles.z;
        Assert.InRange(z, 315, 340);
        Run("wait 1");
        Assert.InRange(Obj("Flower").transform.eulerAngles.z, 0, 45);
    }
}

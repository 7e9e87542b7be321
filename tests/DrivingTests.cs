/*
 * Drives the host through scene loads, button sends, screen taps and frame steps, then reads
 * component state back through HostScene's lookups to check driving inputs, camera views, lights,
 * pause, sound, helicopter controls, terrain tiles and model parts. Each test starts from the
 * fresh host the base constructor builds, so any saved preference or view has to be made inside
 * the test itself. Screen points recur: a tap at 1100 50 cycles the mirror camera, 1100 170 the
 * headlights, 60 170 sound, and 60 50 pauses FreeDriving but restarts Level_0.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class DrivingTests : HostScene
{
    [Fact]
    public void CarButtonsSetInputsAndCameraStepsFromTheSavedView()
    {
        // Level_0 gets one frame before the car clone is looked up; holding gas gives forward gear
        // 1 and full throttle.
        Run("load Level_0", "frames 1", "send UIControl Car_Gas true");
        var car = Get<CarControl>("Car(Clone)");
        Assert.Equal((1, 1f), (car.gearInput, car.motorInput));
        // With gas released but reverse and brake held, motorInput is still expected at 1, while
        // gear flips to -1 and brake goes full.
        Run("send UIControl Car_Gas false", "send UIControl Car_Reverse true", "send UIControl Car_Brake true");
        Assert.Equal((-1, 1f, 1f), (car.gearInput, car.motorInput, car.brakeInput));
        // Three changes, a reset and one more change are expected to leave a saved id of 2; the
        // frame lets the camera scripts react to it.
        Run("send UIControl Camera_Change", "send UIControl Camera_Change", "send UIControl Camera_Change",
            "send UIControl Camera_Reset", "send UIControl Camera_Change", "frames 1");
        Assert.Equal(2, PlayerPrefs.GetInt("m_Camera_Id"));
        // Exactly one of the four camera scripts may be enabled for the saved view, so the other
        // three are checked off together.
        Assert.True(Get<CamSmoothFollow_2>("Main Camera").enabled);
        Assert.False(Get<CamSmoothFollow>("Main Camera").enabled || Get<CamSmoothFollow_3>("Main Camera").enabled || Get<CamFixTo>("Main Camera").enabled);
    }

    [Fact]
    public void SavedViewHoldsAcrossAReload()
    {
        // The reload discards the first scene, so reaching the third follow camera after one
        // change in each load shows the first change outlived the reload.
        Run("load Level_0", "frames 1", "send UIControl Camera_Change", "load Level_0", "frames 1", "send UIControl Camera_Change", "frames 1");
        Assert.True(Get<CamSmoothFollow_3>("Main Camera").enabled);
    }

    [Fact]
    public void MirrorCyclesTheFollowCameras()
    {
        // Each tap advances the mirror view one step: CamSmoothFollow_2, then _3, then back to
        // CamSmoothFollow with _3 switched off again.
        Run("load FreeDriving", "tap 1100 50", "frames 1");
        Assert.True(Get<CamSmoothFollow_2>("Main Camera").enabled);
        Run("tap 1100 50", "frames 1");
        Assert.True(Get<CamSmoothFollow_3>("Main Camera").enabled);
        Run("tap 1100 50", "frames 1");
        Assert.True(Get<CamSmoothFollow>("Main Camera").enabled);
        Assert.False(Get<CamSmoothFollow_3>("Main Camera").enabled);
    }

    [Fact]
    public void HeadlightsSwitchOffAndOn()
    {
        // The first tap turns both car lights off and the second turns both back on.
        Run("load Level_0", "frames 1", "tap 1100 170", "frames 1");
        Assert.False(Get<Light>("CarLight1").enabled || Get<Light>("CarLight2").enabled);
        Run("tap 1100 170", "frames 1");
        Assert.True(Get<Light>("CarLight1").enabled && Get<Light>("CarLight2").enabled);
    }

    [Fact]
    public void PauseHoldsAudioAndTimeAndShowsThePauseUI()
    {
        Run("load FreeDriving", "tap 60 50", "frames 1");
        Assert.True(AudioListener.pause);
        // timeScale is compared against a small bound rather than exact zero.
        Assert.True(Time.timeScale < 0.001f);
        Assert.False(Find("GameGUI").activeSelf);
        Assert.True(Find("PauseUI").activeSelf);
    }

    [Fact]
    public void RestartButtonReloadsTheScene()
    {
        // Three one-second frames run the clock before the tap, so the reload has something to
        // reset.
        Run("load Level_0", "frames 3 1");
        var before = Find("InitGame");
        Run("tap 60 50", "frames 1 1");
        // A new InitGame object shows the scene was loaded again, and the clock text is back to
        // its Time label.
        Assert.NotSame(before, Find("InitGame"));
        Assert.Equal("Time", TextOf("gameTime"));
    }

    [Fact]
    public void SoundButtonSwitchesSoundOffAndOn()
    {
        // Sound state is kept in two places, AudioListener.pause and the GameSound preference, 0
        // for off and 1 for on.
        Run("load Level_0", "tap 60 170", "frames 1");
        Assert.True(AudioListener.pause);
        Assert.Equal(0, PlayerPrefs.GetInt("GameSound"));
        Run("tap 60 170", "frames 1");
        Assert.False(AudioListener.pause);
        Assert.Equal(1, PlayerPrefs.GetInt("GameSound"));
    }

    [Fact]
    public void PoliceRadioFollowsTheGameSound()
    {
        Run("load FreeDriving", "frames 1");
        Assert.True(Get<AudioSource>("PoliceCar").isPlaying);
        Run("tap 60 170", "frames 2");
        Assert.False(Get<AudioSource>("PoliceCar").isPlaying);
    }

    [Fact]
    public void HelicopterReadsStickAndSliders()
    {
        // The speed slider is flagged as changing before it moves, as a held slider would be. The
        // stick comes out at 0.7 of its input (0.5 gives 0.35, 1 gives 0.7), a full speed slider
        // gives 1.5 and a height of 0.25 gives -0.5.
        Run("load FreeDriving", "send SpeedSlider change true", "stick 0.5 1", "slide SpeedSlider 1", "slide HeightSlider 0.25", "frames 2");
        var control = Get<helicopterMobileControl>("Helicopter");
        Assert.Equal((0.35f, 0.7f, 1.5f, -0.5f), (control._h1, control._v1, control.speed, control._v2));
    }

    [Fact]
    public void RotorsSpinByTheThrottle()
    {
        Run("load FreeDriving", "frames 1");
        var atRest = Find("Rotor").transform.rotation.eulerAngles.y;
        Run("send SpeedSlider change true", "slide SpeedSlider 1", "frames 2");
        // The yaw after full throttle must exceed 2.5 times the resting yaw; eulerAngles wrap at
        // 360, so this holds only while the rotor stays under one turn.
        Assert.True(Find("Rotor").transform.rotation.eulerAngles.y - atRest > 1.5f * atRest);
        Assert.True(Find("TailRotor").transform.rotation.eulerAngles.z > 0);
    }

    [Fact]
    public void RotorsSpinByTheirOwnSpeedUnderSpeedControl()
    {
        Run("load FreeDriving");
        var rotors = Get<rotorControl>("Helicopter");
        // Speed control is set and speed zeroed directly on the component, so one frame gives 30 *
        // 0.5 * 0.02 * 14 = 4.2 degrees, checked to three decimals.
        rotors.isSpeedControl = true;
        rotors.speed = 0;
        Run("frames 1");
        Assert.Equal(30 * 0.5f * 0.02f * 14, Find("Rotor").transform.rotation.eulerAngles.y, 3);
    }

    [Fact]
    public void ReleasedSliderEasesBackWhileAHeldOneStays()
    {
        // A held slider stays at 1 over ten frames; once released, sixty frames bring it back to
        // 0.5 within two decimals.
        Run("load FreeDriving", "send SpeedSlider change true", "slide SpeedSlider 1", "frames 10");
        Assert.Equal(1f, Get<Slider>("SpeedSlider").value);
        Run("send SpeedSlider change false", "frames 60");
        Assert.Equal(0.5f, Get<Slider>("SpeedSlider").value, 2);
    }

    [Fact]
    public void TerrainRecentresAroundThePlayer()
    {
        // The car at x 150, z 50 stands on the tile at 100, 0, so the grid becomes columns at x 0,
        // 100, 200 and rows at z -100, 0, 100. Positions are compared as distinct sorted pairs, so
        // tile order does not matter.
        Run("load Level_0", "frames 1", "move Car(Clone) 150 0 50", "frames 1");
        var tiles = Object.FindObjectsOfType<Terrain>();
        var spots = tiles.Select(t => (t.transform.position.x, t.transform.position.z)).Distinct();
        Assert.Equal(new[] { 0f, 100f, 200f }.SelectMany(x => new[] { (x, -100f), (x, 0f), (x, 100f) }).OrderBy(p => p), spots.OrderBy(p => p));
        var centre = tiles.Single(t => t.transform.position.x == 100 && t.transform.position.z == 0);
        // Neighbour links are rewired as well as positions: Ground becomes the centre tile's left.
        Assert.Same(Get<Terrain>("Ground"), centre.left);
        Assert.Equal(200f, centre.right.transform.position.x);
        Assert.Equal(100f, centre.top.transform.position.z);
    }

    [Fact]
    public void PlayerOnNoTileLeavesTheGrid()
    {
        // At z 5000 the car is on no tile, so Ground keeps its neighbours at x -100 and z 100.
        Run("load Level_0", "frames 1", "move Car(Clone) 50 0 5000", "frames 1");
        Assert.Equal(-100f, Get<Terrain>("Ground").left.transform.position.x);
        Assert.Equal(100f, Get<Terrain>("Ground").top.transform.position.z);
    }

    [Fact]
    public void ModelPartsAreVerifiedOnWake()
    {
        // Loading alone must run Verify on both model parts; no frame is stepped.
        Run("load Level_0");
        Assert.True(Get<pb_Object>("Part1").verified && Get<pb_Object>("Part2").verified);
    }
}

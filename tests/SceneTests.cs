/*
 * Runs the example scene through Engine: the constructor builds it and runs one frame, tests tap
 * widgets by path, wait in whole frames and read anchors, alpha, labels, playing state or samples,
 * and Dispose calls Engine.Unload so each test starts afresh. RecordDrums stores the one-second
 * drums take that the recording, play and stop tests build on.
 */
using System;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>
/// Each test starts the scene that the example builds and drives it as the start's commands do.
/// </summary>
public class SceneTests : IDisposable
{
    /// <summary>
    /// Controls that refuse taps while a take is armed and have their colliders back on once it is
    /// stored.
    /// </summary>
    private static readonly string[] LockedWhileRecording = { "Chooser", "Back", "PlayBtn", "StopBtn", "Clean" };

    public SceneTests()
    {
        Scene.Build();
        Engine.Frame();
    }

    public void Dispose()
    {
        Engine.Unload();
    }

    private static T Get<T>(string path) where T : Component
    {
        return Scene.Lookup(path).GetComponent<T>();
    }

    private static void Tap(string path)
    {
        Assert.True(UICamera.Tap(Scene.Lookup(path)), path + " took no tap");
    }

    private static void Wait(float seconds)
    {
        // Rounding keeps a product such as 0.75 times the frame rate from losing a frame to float
        // error.
        for (int i = 0; i < Math.Round(seconds * Engine.FramesPerSecond); i++)
            Engine.Frame();
    }

    private static float[] Samples(AudioClip clip)
    {
        // Channels are interleaved, so the buffer needs samples times channels values.
        float[] samples = new float[clip.samples * clip.channels];
        clip.GetData(samples, 0);
        return samples;
    }

    private static string Anchors(string path)
    {
        UIWidget widget = Get<UIWidget>(path);
        // Gives top, bottom, left and right in the form "GameWidget 1 0".
        return string.Join(", ", widget.topAnchor, widget.bottomAnchor, widget.leftAnchor, widget.rightAnchor);
    }

    private static void AssertPad(string path, float top, float bottom, float left, float right)
    {
        UISprite pad = Get<UISprite>(path);
        // All four sides anchor to ThumbWidget; relatives are compared within 1e-5 to allow for
        // float rounding.
        Assert.Equal("ThumbWidget ThumbWidget ThumbWidget ThumbWidget", string.Join(" ", pad.topAnchor.target.name, pad.bottomAnchor.target.name, pad.leftAnchor.target.name, pad.rightAnchor.target.name));
        Assert.Equal(new[] { top, bottom, left, right }, new[] { pad.topAnchor.relative, pad.bottomAnchor.relative, pad.leftAnchor.relative, pad.rightAnchor.relative }, (a, b) => Math.Abs(a - b) < 1e-5);
    }

    private static void RecordDrums()
    {
        Scene.Show("Drums");
        Tap("RecordBtn");
        Tap("Drums/kick");
        Wait(1f);
        Tap("RecordBtn");
    }

    private static bool Playing(string name)
    {
        return Get<AudioSource>(name).isPlaying;
    }

    [Fact]
    public void OpeningScreenLaysOutAndHidesAllButMainSprite()
    {
        foreach (GameObject instrument in GameObject.FindGameObjectsWithTag("Instruments"))
        {
            // Each instrument spans all of GameWidget and starts at alpha 0.
            Assert.Equal("GameWidget 1 0, GameWidget 0 0, GameWidget 0 0, GameWidget 1 0", Anchors(instrument.name));
            Assert.Equal(0f, instrument.GetComponent<UISprite>().alpha);
        }
        Assert.Equal("Player 0 0, Chooser 1 0, GameWidget 0 0, GameWidget 1 0", Anchors("ThumbWidget"));
        Assert.Equal("GameWidget 0.65 0, GameWidget 0.5 0, GameWidget 0.3 0, GameWidget 0.7 0", Anchors("Start"));
        Assert.Equal("GameWidget 1 0, GameWidget 0.75 0, GameWidget 0.1 0, GameWidget 0.9 0", Anchors("Title"));
        Assert.Equal("GameWidget 0.24 0, GameWidget 0.1 0, GameWidget 0.73 0, GameWidget 1 0", Anchors("Help"));
        Assert.Equal(UIWidget.AspectRatioSource.BasedOnHeight, Get<UISprite>("Help").keepAspectRatio);
        foreach (string hidden in new[] { "Begin", "Shadow", "Chooser", "Back", "Confirm", "Clean", "Tutorial", "Player" })
            Assert.Equal(0f, Get<UIWidget>(hidden).alpha);
        Assert.Equal(1f, Get<UISprite>("MainSprite").alpha);
    }

    [Fact]
    public void PlayerBarMakesItsButtonsFromThePrefab()
    {
        Assert.Equal("GameWidget 1 0, GameWidget 0.8 0, GameWidget 0.2 0, GameWidget 0.84 0", Anchors("Player"));
        Assert.Equal("Player 0.1 0, Player 0.05 0, Player 0.2 0, Player 0.8 0", Anchors("ProgressBar"));
        Assert.Equal("ProgressBar 0.6 0, ProgressBar 0.4 0, ProgressBar 0 0, ProgressBar 0 0", Anchors("Thumb"));
        Assert.Equal("Player 0.825 0, Player 0.375 0, Player 0.72 0, Player 0.92 0", Anchors("RecordBtn"));
        Assert.Equal("Player 0.9 0, Player 0.25 0, Player 0 0, Player 1 0", Anchors("PlayBtn"));
        Assert.Equal("Player 0.825 0, Player 0.375 0, Player 0.08 0, Player 0.28 0", Anchors("StopBtn"));
        Assert.NotNull(Get<RecordBtn>("RecordBtn"));
        Assert.NotNull(Get<PlayBtn>("PlayBtn"));
        Assert.NotNull(Get<StopBtn>("StopBtn"));
        Assert.Equal(new[] { "Button_Rec", "Button_Play", "Button_Stop" }, Array.ConvertAll(new[] { "RecordBtn", "PlayBtn", "StopBtn" }, name => Get<UISprite>(name).spriteName));
        Assert.Equal("Player", Get<UISprite>("StopBtn").transform.parent.name);
        Assert.False(Get<TweenRotation>("RecordBtn").enabled);
        Assert.Equal(UITweener.Style.Loop, Get<TweenRotation>("RecordBtn").style);
        // No object named Prefab remains, and the prefab's own sprite has no anchor target, so the
        // anchors checked above belong to the copies.
        Assert.Null(GameObject.Find("Prefab"));
        Assert.Null(Get<PlayerScript>("Player").Prefab.GetComponent<UISprite>().topAnchor.target);
    }

    [Fact]
    public void PadsAreLaidOutOnThumbWidgetByTheirNames()
    {
        // Drums use three columns, 0.02–0.34, 0.34–0.66 and 0.66–0.98, with crash in the top row
        // and kick in the bottom one.
        AssertPad("Drums/crash", 0.99f, 0.8f, 0.02f, 0.34f);
        AssertPad("Drums/tom3", 0.6f, 0.4f, 0.34f, 0.66f);
        AssertPad("Drums/kick", 0.2f, 0.01f, 0.66f, 0.98f);
        // For Guitar, Piano and Flute the second number picks a row 0.0825 tall counted from
        // 0.005: row 1 is 0.005–0.0875, row 5 starts at 0.005 + 4 x 0.0825 = 0.335, and row 12
        // ends at 0.995.
        AssertPad("Guitar/2_12", 0.995f, 0.9125f, 0.66f, 0.98f);
        AssertPad("Guitar/1_1", 0.0875f, 0.005f, 0.34f, 0.66f);
        AssertPad("Piano/1_5", 0.4175f, 0.335f, 0.02f, 0.34f);
        AssertPad("Piano/3_12", 0.995f, 0.9125f, 0.66f, 0.98f);
        // Flute, Bass and Violin have two columns, 0.02–0.49 and 0.51–0.98; Bass and Violin rows
        // are 0.076 tall.
        AssertPad("Flute/1_1", 0.0875f, 0.005f, 0.02f, 0.49f);
        AssertPad("Flute/0_5", 0.4175f, 0.335f, 0.51f, 0.98f);
        AssertPad("Bass/0_0", 0.994f, 0.918f, 0.02f, 0.49f);
        AssertPad("Bass/1_5", 0.386f, 0.31f, 0.51f, 0.98f);
        AssertPad("Violin/0_0", 0.994f, 0.918f, 0.02f, 0.49f);
        AssertPad("Violin/1_3", 0.234f, 0.158f, 0.51f, 0.98f);
    }

    [Fact]
    public void TappingAPadPlaysItsClipThroughPadPlayer()
    {
        // The tapped pad's clip is handed to the shared PadPlayer, which must be silent again half
        // a second later.
        Tap("Bass/0_5");
        Assert.Same(Get<AudioSource>("Bass/0_5").clip, Get<AudioSource>("PadPlayer").clip);
        Assert.True(Playing("PadPlayer"));
        Wait(0.5f);
        Assert.False(Playing("PadPlayer"));
    }

    [Fact]
    public void FirstTakeStartsAtThePadTapAndStoresWhatWasPlayed()
    {
        Scene.Show("Drums");
        Tap("RecordBtn");
        // Arming does not start the take: it waits for a pad tap, and meanwhile each listed
        // control refuses taps.
        Assert.Equal("Tap Any Thumb to Start Recording", Get<UILabel>("RecInfo").text);
        foreach (string control in LockedWhileRecording)
            Assert.False(UICamera.Tap(GameObject.Find(control)), control);
        Wait(0.5f);
        Tap("Drums/kick");
        Assert.Equal("Recording...", Get<UILabel>("RecInfo").text);
        Wait(1f);
        Tap("RecordBtn");

        AudioClip take = Get<Recorder>("DrumsRecorder").clip;
        // The half second before the kick is not recorded: the take lasts 1 s, from the tap to the
        // second RecordBtn press.
        Assert.Equal(1f, take.length);
        Assert.Equal(1f, Get<Recorder>("DrumsRecorder").GetLength());
        float[] recorded = Samples(take);
        float[] kick = Samples(Get<AudioSource>("Drums/kick").clip);
        // Kick value i must sit at both 2i and 2i+1 of the two-channel take, and the zero after
        // the kick shows the take began at the tap with nothing else mixed in.
        for (int i = 0; i < kick.Length; i++)
            Assert.True(kick[i] == recorded[2 * i] && kick[i] == recorded[2 * i + 1], "sample " + i);
        Assert.Equal(0f, recorded[2 * kick.Length]);
        foreach (string control in LockedWhileRecording)
            Assert.True(GameObject.Find(control).GetComponent<BoxCollider>().enabled, control);
    }

    [Fact]
    public void LaterTakesStartAtOnceOverTheStoredOnesAndReplaceTheirOwn()
    {
        RecordDrums();
        Scene.Show("Guitar");
        Tap("RecordBtn");
        Assert.Equal("Recording...", Get<UILabel>("RecInfo").text);
        // With a take stored, arming guitar starts at once over the drums take, and stopping the
        // take stops that playback too.
        Assert.True(Playing("DrumsRecorder"));
        Wait(0.5f);
        Tap("RecordBtn");
        Assert.False(Playing("DrumsRecorder"));
        float[] guitar = Samples(Get<Recorder>("GuitarRecorder").clip);
        Assert.Equal(0.5f, Get<Recorder>("GuitarRecorder").GetLength());
        // No guitar pad was tapped, so the guitar take must equal the opening half second of the
        // drums take heard under it.
        Assert.Equal(Samples(Get<Recorder>("DrumsRecorder").clip)[..guitar.Length], guitar);

        Scene.Show("Drums");
        Tap("RecordBtn");
        // Re-arming drums drops its old clip and plays the guitar take under the new one.
        Assert.Null(Get<Recorder>("DrumsRecorder").clip);
        Assert.True(Playing("GuitarRecorder"));
        Assert.Equal("Recording...", Get<UILabel>("RecInfo").text);
    }

    [Fact]
    public void PlayPlaysEveryTakeAlongTheLongestAndRecordTurnsItOff()
    {
        RecordDrums();
        Scene.Show("Guitar");
        Tap("RecordBtn");
        Wait(0.5f);
        Tap("RecordBtn");

        Tap("PlayBtn");
        Assert.True(Playing("DrumsRecorder") && Playing("GuitarRecorder"));
        Wait(0.75f);
        // 0.75 s into the longest take (1 s of drums) the bar should read 0.75, less some slack
        // for frame timing.
        Assert.InRange(Get<UISlider>("ProgressBar").value, 0.72f, 0.75f);
        Tap("RecordBtn");
        // Recording must clear PlayBtn's non-public state flag, which is read by reflection.
        FieldInfo state = typeof(PlayBtn).GetField("state", BindingFlags.Instance | BindingFlags.NonPublic);
        Assert.False((bool)state.GetValue(Get<PlayBtn>("PlayBtn")));
    }

    [Fact]
    public void StopStopsEveryTake()
    {
        RecordDrums();
        Tap("PlayBtn");
        Wait(0.25f);
        Tap("StopBtn");
        // Every object tagged Recorder is checked, not just the drums, 0.25 s into playback.
        foreach (GameObject recorder in GameObject.FindGameObjectsWithTag("Recorder"))
            Assert.False(recorder.GetComponent<AudioSource>().isPlaying, recorder.name);
    }

    [Fact]
    public void PanelSlidesInFromItsSideAndBackOnTheButtonOrTheFade()
    {
        DropDownPanel panel = Get<DropDownPanel>("Panel");
        string events = "";
        // events logs the order of onOpened and onClosed across three open-close cycles.
        EventDelegate.Add(panel.onOpened, () => events += "opened ");
        EventDelegate.Add(panel.onClosed, () => events += "closed");
        Tap("PanelButton");
        Assert.True(panel.isShowing);
        // Open: y 200, Fade collider on, arrow flipped vertically; closed: y 400, Fade collider
        // off, no flip.
        Assert.Equal(new Vector3(0, 200, 0), panel.transform.localPosition);
        Assert.True(Get<BoxCollider>("Fade").enabled);
        Assert.Equal(UIBasicSprite.Flip.Vertically, Get<UISprite>("PanelArrow").flip);
        Tap("PanelButton");
        Assert.False(panel.isShowing);
        Assert.Equal(new Vector3(0, 400, 0), panel.transform.localPosition);
        Assert.False(Get<BoxCollider>("Fade").enabled);
        Assert.Equal(UIBasicSprite.Flip.Nothing, Get<UISprite>("PanelArrow").flip);
        Assert.Equal("opened closed", events);
        Tap("PanelButton");
        // Tapping Fade closes the open panel just as the button does.
        Tap("Fade");
        Assert.False(panel.isShowing);
        Assert.Equal(new Vector3(0, 400, 0), panel.transform.localPosition);
        panel.ui_openCloseButton = null; // code-only
        // With no button, the code calls must still open and close the panel and raise both
        // events, giving the third pair.
        panel.OpenPanel();
        Assert.True(panel.isShowing);
        panel.ClosePanel();
        Assert.Equal("opened closedopened closedopened closed", events);
    }

    [Fact]
    public void BackKeyClosesTheOpenPanelAndOtherwiseDoesNothing()
    {
        DropDownPanel panel = Get<DropDownPanel>("Panel");
        // Escape while closed changes nothing; while open it closes the panel and turns Fade's
        // collider off; pressed again it keeps the panel closed.
        Engine.Press(KeyCode.Escape);
        Assert.False(panel.isShowing);
        Assert.Equal(new Vector3(0, 400, 0), panel.transform.localPosition);
        Tap("PanelButton");
        Engine.Press(KeyCode.Escape);
        Assert.False(panel.isShowing);
        Assert.Equal(new Vector3(0, 400, 0), panel.transform.localPosition);
        Assert.False(Get<BoxCollider>("Fade").enabled);
        Engine.Press(KeyCode.Escape);
        Assert.False(panel.isShowing);
    }
}

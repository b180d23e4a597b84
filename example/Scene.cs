// The host's part of the scene: only the objects the scripts look up, with the components they
// read. Pad clips are short generated tones standing in for the missing samples.
using System;
using System.Collections.Generic;
using UnityEngine;

public static class Scene
{
    private static readonly string[] DrumPads = { "crash", "hihat1", "hihat2", "hihat3", "snare1", "tambourine", "tom1", "tom3", "hihat4", "snare2", "ride", "tom2", "tom4", "snare3", "kick" };

    /// <summary>
    /// Unloads whatever scene was there and builds this one; Engine.Frame then starts it.
    /// </summary>
    public static void Build()
    {
        Engine.Unload();
        Make<UIWidget>("GameWidget").AddComponent<StartScript>();
        Make<UIWidget>("ThumbWidget");
        GameObject prefab = Make<UISprite>("Prefab");
        prefab.AddComponent<BoxCollider>();
        Engine.Objects.Remove(prefab); // an asset, not a scene object
        Make<UIWidget>("Player").AddComponent<PlayerScript>().Prefab = prefab;
        Make<UISprite>("ProgressBar").AddComponent<UISlider>();
        foreach (string name in new[] { "Thumb", "Start", "Help", "Title", "MainSprite", "Begin", "Shadow", "Confirm", "Tutorial" })
            Make<UISprite>(name);
        foreach (string name in new[] { "Chooser", "Back", "Clean" })
            Make<UISprite>(name).AddComponent<BoxCollider>();
        Make<UILabel>("RecInfo");
        Make<GvarsScript>("gvars");
        GameObject camera = Make<AudioListener>("Camera");
        camera.AddComponent<AudioListenerRecorder>();
        camera.AddComponent<BackButton>();
        Make<AudioSource>("PadPlayer");

        Instrument<DrumsScript>("Drums", "Drumpads", DrumPads);
        Instrument<GuitarScript>("Guitar", "Guitarpads", Grid(0, 2, 1));
        Instrument<PianoScript>("Piano", "Pianopads", Grid(1, 3, 1));
        Instrument<FluteScript>("Flute", "Flutepads", Grid(0, 1, 1));
        Instrument<BassScript>("Bass", "Basspads", Grid(0, 1, 0));
        Instrument<ViolinScript>("Violin", "Violinpads", Grid(0, 1, 0));

        Panel();
    }

    /// <summary>
    /// What the scene's chooser does: alpha 1 on one instrument, 0 on the others.
    /// </summary>
    public static bool Show(string name)
    {
        GameObject[] instruments = GameObject.FindGameObjectsWithTag("Instruments");
        if (Array.Find(instruments, instrument => instrument.name == name) == null)
            return false;
        foreach (GameObject instrument in instruments)
            instrument.GetComponent<UISprite>().alpha = instrument.name == name ? 1 : 0;
        return true;
    }

    /// <summary>
    /// NAME, or INSTRUMENT/PAD for a pad, whose name other instruments may share.
    /// </summary>
    public static GameObject Lookup(string path)
    {
        string[] parts = path.Split('/');
        GameObject found = GameObject.Find(parts[0]);
        if (found == null || parts.Length == 1)
            return found;
        Transform pad = found.transform.children.Find(child => child.name == parts[1]);
        return pad == null ? null : pad.gameObject;
    }

    private static GameObject Make<T>(string name) where T : Component, new()
    {
        GameObject made = new GameObject(name);
        made.AddComponent<T>();
        return made;
    }

    /// <summary>
    /// Pad names "column_note" for the columns and notes given, up to note 12.
    /// </summary>
    private static string[] Grid(int firstColumn, int lastColumn, int firstNote)
    {
        List<string> names = new List<string>();
        for (int column = firstColumn; column <= lastColumn; column++)
        {
            for (int note = firstNote; note <= 12; note++)
                names.Add(column + "_" + note);
        }
        return names.ToArray();
    }

    private static void Instrument<T>(string name, string padTag, string[] pads) where T : Component, new()
    {
        GameObject instrument = Make<UISprite>(name);
        instrument.tag = "Instruments";
        instrument.AddComponent<T>();
        for (int i = 0; i < pads.Length; i++)
        {
            GameObject pad = Make<UISprite>(pads[i]);
            pad.tag = padTag;
            pad.transform.parent = instrument.transform;
            pad.AddComponent<BoxCollider>();
            pad.AddComponent<AudioSource>().clip = Tone(pads[i], 220 * Math.Pow(2, i / 12.0));
            pad.AddComponent<TapScript>();
        }
        GameObject recorder = Make<AudioSource>(name + "Recorder");
        recorder.tag = "Recorder";
        recorder.AddComponent<Recorder>();
    }

    /// <summary>
    /// A quarter-second mono sine that fades out.
    /// </summary>
    private static AudioClip Tone(string name, double frequency)
    {
        int rate = AudioSettings.outputSampleRate;
        int length = rate / 4;
        float[] data = new float[length];
        for (int i = 0; i < length; i++)
            data[i] = (float)(0.5 * Math.Sin(2 * Math.PI * frequency * i / rate) * (length - i) / length);
        AudioClip clip = AudioClip.Create(name, length, 1, rate, false, false);
        clip.SetData(data, 0);
        return clip;
    }

    /// <summary>
    /// A drop-down panel at the top, with its open/close button and the fade behind it.
    /// </summary>
    private static void Panel()
    {
        GameObject panel = Make<UIWidget>("Panel");
        panel.GetComponent<UIWidget>().width = 300;
        panel.GetComponent<UIWidget>().height = 200;
        panel.transform.localPosition = new Vector3(0, 400, 0);
        panel.AddComponent<TweenPosition>();
        GameObject arrow = Make<UISprite>("PanelArrow");
        GameObject button = Make<UIButton>("PanelButton");
        button.AddComponent<BoxCollider>();
        button.GetComponent<UIButton>().tweenTarget = arrow;
        GameObject fade = Make<TweenAlpha>("Fade");
        fade.GetComponent<TweenAlpha>().from = 0f;
        fade.GetComponent<TweenAlpha>().to = 0.5f;
        fade.AddComponent<UISprite>().alpha = 0f;
        fade.AddComponent<BoxCollider>();
        fade.AddComponent<UIButton>();
        DropDownPanel dropDown = panel.AddComponent<DropDownPanel>();
        dropDown.panelSide = DropDownPanel.PanelSide.Top;
        dropDown.ui_openCloseButton = button.GetComponent<UIButton>();
        dropDown.ui_fade = fade.GetComponent<TweenAlpha>();
        dropDown.onOpened = new List<EventDelegate>();
        dropDown.onClosed = new List<EventDelegate>();
    }
}

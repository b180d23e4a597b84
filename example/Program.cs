// The start: builds the scene, runs its first frame, then takes typed commands, one a line:
// show INSTRUMENT, tap NAME or INSTRUMENT/PAD, wait SECONDS, back, inspect NAME.
// "effect NAME [constructor argument] [Method=arg[,arg]]..." runs a sound effect over the
// "left right" sample pairs read from standard input instead.
using System;
using System.Collections;
using System.Globalization;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Main sends the effect mode straight to Effect and leaves once standard input ends; the scene
/// mode never builds objects for an effect run, and an effect run never touches the scene.
/// </summary>
public static class Program
{
    public static void Main(string[] args)
    {
        // With the invariant culture, float.TryParse, float.Parse, Convert.ChangeType and the
        // printed numbers all use a dot, so "wait 0.5" and a sample line like "0.25 -0.1" read the
        // same on any machine.
        CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        if (args.Length > 0 && args[0] == "effect")
        {
            string failure = Effect(args);
            if (failure != null)
                Console.WriteLine(failure);
            return;
        }
        // Build only adds objects; this first Frame runs their Start methods, so the scripts are
        // set up before the first command.
        Scene.Build();
        Engine.Frame();
        Console.WriteLine("scene started; commands: show, tap, wait, back, inspect");
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            // Words after the second are ignored, and a bare command gets an empty name, so a lone
            // "wait" fails its TryParse.
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length > 0)
                Console.WriteLine(Run(words[0], words.Length > 1 ? words[1] : ""));
        }
    }

    private static string Run(string command, string name)
    {
        switch (command)
        {
            case "show":
                return Scene.Show(name) ? name + " on show" : "no instrument " + name;
            case "tap":
                GameObject target = Scene.Lookup(name);
                if (target == null)
                    return "no object " + name;
                // Testing for the collider here lets the reply tell an object with no collider
                // from one whose collider is disabled, which Tap reports as false.
                if (target.GetComponent<BoxCollider>() == null)
                    return name + " takes no taps";
                if (!UICamera.Tap(target))
                    return name + " is locked";
                return "tapped " + name + "; " + Status();
            case "wait":
                float seconds;
                if (!float.TryParse(name, out seconds))
                    return "wait takes seconds";
                // Seconds become whole frames: 0.5 gives 30, 0.005 gives 0.3 and rounds to 0, and
                // a negative value gives a negative count, so the loop runs no frame.
                int frames = (int)Math.Round(seconds * Engine.FramesPerSecond);
                for (int i = 0; i < frames; i++)
                    Engine.Frame();
                return "waited " + frames + " frames; " + Status();
            case "back":
                // Press also runs one frame, so going back advances time by one frame too.
                Engine.Press(KeyCode.Escape);
                return "back key pressed; " + Status();
            case "inspect":
                return Inspect(name);
        }
        return "unknown command " + command + " (show, tap, wait, back, inspect)";
    }

    /// <summary>
    /// Status relies on the RecInfo and ProgressBar objects that Scene.Build makes, and shows
    /// RecInfo's text only while its depth is above zero.
    /// </summary>
    private static string Status()
    {
        StringBuilder text = new StringBuilder();
        foreach (GameObject gameObject in Engine.Objects)
        {
            AudioSource source = gameObject.GetComponent<AudioSource>();
            if (source != null && source.isPlaying)
                text.Append((text.Length == 0 ? "playing " : ", ") + gameObject.name + " at " + source.time.ToString("0.00") + " s");
        }
        if (text.Length == 0)
            text.Append("nothing playing");
        UILabel info = GameObject.Find("RecInfo").GetComponent<UILabel>();
        if (info.depth > 0)
            text.Append("; RecInfo: " + info.text);
        return text.Append("; progress " + GameObject.Find("ProgressBar").GetComponent<UISlider>().value.ToString("0.00")).ToString();
    }

    /// <summary>
    /// Each component with its fields: all of the project's, the public ones of the stand-ins.
    /// </summary>
    private static string Inspect(string name)
    {
        GameObject target = Scene.Lookup(name);
        if (target == null)
            return "no object " + name;
        Transform parent = target.transform.parent;
        StringBuilder text = new StringBuilder(target.name + " tag " + target.tag + ", position " + target.transform.localPosition
            + ", scale " + target.transform.localScale + (parent == null ? "" : ", child of " + parent.name));
        foreach (Component component in target.GetComponents<Component>())
        {
            text.Append("\n  " + component.GetType().Name);
            // The walk stops before Component, and DeclaredOnly lists each member once, on the
            // type that declares it.
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly;
                if (type.Assembly != typeof(Component).Assembly)
                    flags |= BindingFlags.NonPublic;
                foreach (FieldInfo field in type.GetFields(flags))
                    text.Append("\n    " + field.Name + " = " + Format(field.GetValue(component)));
                foreach (PropertyInfo property in type.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                    text.Append("\n    " + property.Name + " = " + Format(property.GetValue(component)));
            }
        }
        return text.ToString();
    }

    private static string Format(object value)
    {
        if (value == null)
            return "null";
        // AudioClip is tested before UnityEngine.Object because a clip is also an Object and would
        // otherwise show only its name.
        if (value is AudioClip)
            return ((AudioClip)value).name + " (" + ((AudioClip)value).length + " s, " + ((AudioClip)value).channels + " channels)";
        if (value is UnityEngine.Object)
            return ((UnityEngine.Object)value).name;
        // Collections show only a count: a list of two EventDelegates prints "2 items".
        if (value is ICollection)
            return ((ICollection)value).Count + " items";
        return value.ToString();
    }

    /// <summary>
    /// Runs the named effect, enabled and with the setters called in order, over each sample pair;
    /// null when it ran, else why not.
    /// </summary>
    private static string Effect(string[] args)
    {
        // The name is looked up as typed in SoundEffect's assembly, and IsSubclassOf turns away
        // SoundEffect itself.
        Type type = typeof(SoundEffect).Assembly.GetType(args.Length > 1 ? args[1] : "");
        if (type == null || !type.IsSubclassOf(typeof(SoundEffect)))
            return "unknown effect; one of Delay, Distortion, Equalizer, GainBooster, Reverb, StereoEnhancer";
        try
        {
            // Only the first public constructor counts, and its parameter count decides where the
            // setters begin: with one parameter, next is 3 and args[2..3] holds its single value.
            // A type with no public constructor throws IndexOutOfRangeException here, which is
            // caught.
            ConstructorInfo constructor = type.GetConstructors()[0];
            int next = 2 + constructor.GetParameters().Length;
            if (args.Length < next)
                return type.Name + " takes a constructor argument";
            SoundEffect effect = (SoundEffect)constructor.Invoke(Parse(args[2..next], constructor.GetParameters()));
            // The effect is enabled before any setter runs and before any sample.
            effect.effectEnabled = true;
            for (; next < args.Length; next++)
            {
                // "Method=arg" must split into exactly two parts, so a word with no '=' or with
                // two of them is refused.
                string[] call = args[next].Split('=');
                MethodInfo method = type.GetMethod(call[0]);
                if (method == null || call.Length != 2)
                    return "unknown method " + call[0] + " of " + type.Name;
                method.Invoke(effect, Parse(call[1].Split(','), method.GetParameters()));
            }
            string line;
            while ((line = Console.ReadLine()) != null)
            {
                string[] pair = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                // Blank lines are skipped; a line with one number throws IndexOutOfRangeException
                // at pair[1], and the run ends with that message after the lines already printed.
                if (pair.Length == 0)
                    continue;
                float left = float.Parse(pair[0]);
                float right = float.Parse(pair[1]);
                // NextSample changes both values in place, and the changed pair is printed.
                effect.NextSample(ref left, ref right);
                Console.WriteLine(left + " " + right);
            }
            return null;
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException)
        {
            return e.Message;
        }
    }

    /// <summary>
    /// Parse turns each text into its parameter's type; a count that differs throws
    /// ArgumentException, which Effect reports.
    /// </summary>
    private static object[] Parse(string[] texts, ParameterInfo[] parameters)
    {
        if (texts.Length != parameters.Length)
            throw new ArgumentException("expected " + parameters.Length + " arguments, got " + texts.Length);
        object[] values = new object[texts.Length];
        for (int i = 0; i < texts.Length; i++)
        {
            Type type = parameters[i].ParameterType;
            // Enums parse by member name; other types go through Convert.ChangeType, so "0.5"
            // becomes 0.5f for a float and "3" becomes 3 for an int.
            values[i] = type.IsEnum ? Enum.Parse(type, texts[i]) : Convert.ChangeType(texts[i], type);
        }
        return values;
    }
}

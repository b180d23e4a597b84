// Stand-in for the engine's own loop: the scene's objects, frames (Start, Update), messages, the
// audio mixer that feeds OnAudioFilterRead, key presses and unloading. The host (example/) drives it.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
    public static class Engine
    {
        public const int FramesPerSecond = 60;

        public static readonly List<GameObject> Objects = new List<GameObject>();

        internal static KeyCode? keyDown;

        /// <summary>
        /// Starts every enabled behaviour not yet started (those that starting adds too), updates
        /// the enabled ones, then mixes one frame of audio.
        /// </summary>
        public static void Frame()
        {
            List<Behaviour> fresh;
            while ((fresh = Behaviours().FindAll(b => b.enabled && !b.started)).Count > 0)
            {
                foreach (Behaviour behaviour in fresh)
                {
                    behaviour.started = true;
                    Call(behaviour, "Start");
                }
            }
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.enabled)
                    Call(behaviour, "Update");
            }
            MixAudio();
            keyDown = null;
        }

        /// <summary>
        /// The key reads as down for one frame.
        /// </summary>
        public static void Press(KeyCode key)
        {
            keyDown = key;
            Frame();
        }

        public static void Unload()
        {
            foreach (Behaviour behaviour in Behaviours())
            {
                if (behaviour.enabled)
                    Call(behaviour, "OnDisable");
            }
            Objects.Clear();
            keyDown = null;
        }

        private static List<Behaviour> Behaviours()
        {
            List<Behaviour> all = new List<Behaviour>();
            foreach (GameObject gameObject in Objects.ToArray())
                all.AddRange(gameObject.GetComponents<Behaviour>());
            return all;
        }

        /// <summary>
        /// Mixes the playing sources into one interleaved stereo block and hands it to the
        /// behaviours on the listener's object.
        /// </summary>
        private static void MixAudio()
        {
            int frames = AudioSettings.outputSampleRate / FramesPerSecond;
            float[] block = new float[frames * 2];
            foreach (GameObject gameObject in Objects.ToArray())
            {
                AudioSource source = gameObject.GetComponent<AudioSource>();
                if (source != null && source.isPlaying)
                    source.Mix(block, frames);
            }
            foreach (GameObject gameObject in Objects.ToArray())
            {
                if (gameObject.GetComponent<AudioListener>() == null)
                    continue;
                foreach (Behaviour behaviour in gameObject.GetComponents<Behaviour>())
                {
                    if (behaviour.enabled)
                        Call(behaviour, "OnAudioFilterRead", block, 2);
                }
            }
        }

        /// <summary>
        /// Calls a script's method by name, private ones included, as Unity sends its messages; what
        /// the method throws is logged, and the caller goes on.
        /// </summary>
        internal static void Call(Component component, string method, params object[] args)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            for (Type type = component.GetType(); type != typeof(Component); type = type.BaseType)
            {
                foreach (MethodInfo info in type.GetMethods(flags))
                {
                    if (info.Name != method || info.GetParameters().Length != args.Length)
                        continue;
                    try
                    {
                        info.Invoke(component, args);
                    }
                    catch (TargetInvocationException e)
                    {
                        Debug.LogError(e.InnerException.GetType().Name + " in " + type.Name + "." + method + ": " + e.InnerException.Message);
                    }
                    return;
                }
            }
        }
    }
}

// Stand-in for Unity's audio: clips of float samples, sources that Engine mixes frame by frame,
// the listener and the output settings.
using System;

namespace UnityEngine
{
    public class AudioClip : Object
    {
        private float[] data;

        public int samples { get; private set; }
        public int channels { get; private set; }
        public int frequency { get; private set; }

        /// <summary>
        /// Seconds: samples per channel over frequency.
        /// </summary>
        public float length
        {
            get { return (float)samples / frequency; }
        }

        public static AudioClip Create(string name, int lengthSamples, int channels, int frequency, bool _3D, bool stream)
        {
            AudioClip clip = new AudioClip();
            clip.name = name;
            clip.samples = lengthSamples;
            clip.channels = channels;
            clip.frequency = frequency;
            clip.data = new float[lengthSamples * channels];
            return clip;
        }

        /// <summary>
        /// data is interleaved; offsetSamples counts samples per channel.
        /// </summary>
        public bool SetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(data, 0, this.data, start, Math.Min(data.Length, this.data.Length - start));
            return true;
        }

        public bool GetData(float[] data, int offsetSamples)
        {
            int start = offsetSamples * channels;
            Array.Copy(this.data, start, data, 0, Math.Min(data.Length, this.data.Length - start));
            return true;
        }

        internal float Sample(long index, int channel)
        {
            return data[index * channels + Math.Min(channel, channels - 1)];
        }
    }

    public class AudioSource : Behaviour
    {
        private long played; // output frames since Play

        public AudioClip clip;
        public float panLevel = 1;

        public bool isPlaying { get; private set; }

        public float time
        {
            get { return (float)played / AudioSettings.outputSampleRate; }
        }

        public void Play()
        {
            played = 0;
            isPlaying = clip != null && clip.samples > 0;
        }

        public void Stop()
        {
            played = 0;
            isPlaying = false;
        }

        /// <summary>
        /// Adds the next frames of the clip to an interleaved stereo block, stopping at its end.
        /// </summary>
        internal void Mix(float[] block, int frames)
        {
            for (int i = 0; i < frames && isPlaying; i++)
            {
                long index = played * clip.frequency / AudioSettings.outputSampleRate;
                block[2 * i] += clip.Sample(index, 0);
                block[2 * i + 1] += clip.Sample(index, 1);
                played++;
                if (played * clip.frequency / AudioSettings.outputSampleRate >= clip.samples)
                    Stop();
            }
        }
    }

    public class AudioListener : Behaviour
    {
    }

    public static class AudioSettings
    {
        public static int outputSampleRate = 44100;

        /// <summary>
        /// Engine mixes one block a frame.
        /// </summary>
        public static void GetDSPBufferSize(out int bufferLength, out int numBuffers)
        {
            bufferLength = outputSampleRate / Engine.FramesPerSecond;
            numBuffers = 1;
        }
    }
}

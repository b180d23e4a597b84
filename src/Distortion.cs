/*
 * Distorts each channel through a waveshaper and then a second-order low-pass filter per channel.
 * The filter cutoff is set by tone, and the result is scaled by level. The constructor starts with
 * gain 0.5, tone 0.5, level 1 and Linear mode.
 */
using UnityEngine;

public class Distortion : SoundEffect
{

    public enum DistortionMode
    { Linear, Logarithmic }

    private DistortionMode _mode = DistortionMode.Linear;
    private float _level;
    private float _tone;
    private float _gain;

    private Filter filter_l;
    private Filter filter_r;

    public Distortion()
    {
        _level = 1f;
        _tone = 0.5f;
        _gain = 0.5f;
        _mode = DistortionMode.Linear;

        filter_l = new Filter();
        filter_l.SetFilterMode(Filter.FilterMode.LowPass);
        filter_l.SetFilterOrder(Filter.FilterOrder.Second_12db_oct);
        filter_l.SetCutoff(_tone);
        filter_l.SetResonance(0f);

        filter_r = new Filter();
        filter_r.SetFilterMode(Filter.FilterMode.LowPass);
        filter_r.SetFilterOrder(Filter.FilterOrder.Second_12db_oct);
        filter_r.SetCutoff(_tone);
        filter_r.SetResonance(0f);
    }

    public override void NextSample(ref float sample_l, ref float sample_r)
    {
        if (effectEnabled)
        {
            sample_l = _level * (filter_l.Process(Distort(sample_l)));
            sample_r = _level * (filter_r.Process(Distort(sample_r)));
        }
    }

    private float Distort(float value)
    {
        switch (_mode)
        {
            case DistortionMode.Linear:
                // Clips at ±a and divides by 2a, so the output is always within ±0.5. For example,
                // gain 0.5 gives a = 0.26, and gain 1 gives a = 0.01.
                float a = 0.51f - _gain / 2f; //limit on the function
                return (Mathf.Clamp(value, -a, a)) / (a * 2f); //We fix the limit percent of the function
            case DistortionMode.Logarithmic:
                float b = 1.1f + 100f * _gain; //base of logarithm
                // log_b(1+|v|) / log_b(2) keeps the sign. An input of 1 maps to 1, and 3 maps to
                // 2.
                return Mathf.Sign(value) * Mathf.Log(1f + Mathf.Abs(value), b) / Mathf.Log(2f, b); //logarithm of base >1
        }
        // Reached only for values outside the two enum members.
        return 0;
    }

    public void SetDistortionMode(DistortionMode mode)
    {
        _mode = mode;
    }
    public void SetLevel(float level)
    {
        // Level 0 maps to 0 and 0.5 maps to 1. Level 1 maps to 9 / 2.162, about 4.16.
        _level = (Mathf.Pow(10f, level) - 1f) / (Mathf.Pow(10f, 0.5f) - 1f);
    }
    public void SetTone(float tone)
    {
        _tone = tone;
        // Both channel filters are kept at the same cutoff.
        filter_l.SetCutoff(tone);
        filter_r.SetCutoff(tone);
    }
    public void SetGain(float gain)
    {
        _gain = gain;
    }
}

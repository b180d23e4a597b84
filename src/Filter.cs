using System;

/// <summary>
/// Per-sample filter built from one-pole stages, one per order step (6 dB per octave each):
/// low-pass, high-pass, or band-pass as high-pass stages followed by low-pass stages at the same
/// cutoff. Resonance feeds the output back against the input, for a peak at the cutoff.
/// </summary>
public class Filter
{

    public enum FilterMode
    { LowPass, HighPass, BandPass }

    public enum FilterOrder
    { First_06db_oct = 1, Second_12db_oct, Third_18db_oct, Fourth_24db_oct }

    private FilterMode _mode = FilterMode.LowPass;
    private int _order = 1;
    private float _gain; //One-pole coefficient g / (1 + g), with g = tan(pi * cutoff / 2)
    private float _resonance;

    //Stage states, kept between samples
    private float[] low_state = new float[4];
    private float[] high_state = new float[4];

    public Filter()
    {
        SetCutoff(0.5f);
    }

    public void SetFilterMode(FilterMode mode)
    {
        _mode = mode;
    }
    public void SetFilterOrder(FilterOrder order)
    {
        _order = (int)order;
    }
    public void SetCutoff(float cutoff) //0-1, a fraction of the Nyquist frequency
    {
        // Kept below Nyquist, where the tangent has no value.
        double g = Math.Tan(Math.PI * Math.Min(cutoff, 0.99f) / 2);
        _gain = (float)(g / (1 + g));
    }
    public void SetResonance(float resonance) //0-1, 0 gives no peak
    {
        _resonance = resonance;
    }

    public float Process(float sample)
    {
        float feedback = 4f * _resonance;
        if (_mode == FilterMode.LowPass)
            return Ladder(low_state, sample, false, feedback);
        if (_mode == FilterMode.HighPass)
            return Ladder(high_state, sample, true, feedback);
        // Each stage passes half the power at the cutoff; the band is raised to unity there.
        return Ladder(low_state, Ladder(high_state, sample, true, 0f), false, feedback) * (1 << _order);
    }

    /// <summary>
    /// Runs the stages with the output fed back against the input. Each stage gives a * x + b, so
    /// the ladder gives A * u + B, and u = input - feedback * output is solved before stepping.
    /// </summary>
    private float Ladder(float[] state, float input, bool high, float feedback)
    {
        float a = high ? 1 - _gain : _gain;
        float A = 1;
        float B = 0;
        for (int i = 0; i < _order; i++)
        {
            A *= a;
            B = a * B + (high ? -(1 - _gain) : (1 - _gain)) * state[i];
        }
        float value = (input - feedback * B) / (1 + feedback * A);
        for (int i = 0; i < _order; i++)
        {
            float v = (value - state[i]) * _gain;
            float low = v + state[i];
            state[i] = low + v;
            value = high ? value - low : low;
        }
        return value;
    }
}

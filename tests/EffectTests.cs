/*
 * Checks the sound effects sample by sample: each test sets up an effect, pushes an impulse, a
 * sine or single values through NextSample or Filter.Process, and compares the output with figures
 * worked from the settings. Peak reads a sine's settled level, Run collects both channels, and
 * NextSound times echoes by finding the next non-zero sample.
 */
using System;
using Xunit;

// The engine's scene, audio settings and Random are static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class EffectTests
{
    /// <summary>
    /// Peak output, once settled, for a sine at a fraction of the Nyquist frequency.
    /// </summary>
    private static float Peak(Func<float, float> process, double tone)
    {
        float peak = 0;
        for (int i = 0; i < 40000; i++)
        {
            // Phase advances pi times tone per sample: tone 1 is Nyquist, and tone 0.01 repeats
            // every 200 samples.
            float output = process((float)Math.Sin(Math.PI * tone * i));
            // Only the last 9999 samples count, after the start-up response, which is still about
            // 50 cycles at tone 0.01.
            if (i > 30000)
                peak = Math.Max(peak, Math.Abs(output));
        }
        return peak;
    }

    private static Filter Tuned(Filter.FilterMode mode, Filter.FilterOrder order, float cutoff)
    {
        Filter filter = new Filter();
        filter.SetFilterMode(mode);
        filter.SetFilterOrder(order);
        filter.SetCutoff(cutoff);
        filter.SetResonance(0f);
        return filter;
    }

    /// <summary>
    /// The left and right outputs.
    /// </summary>
    private static float[][] Run(SoundEffect effect, float[] left, float[] right)
    {
        // NextSample writes through ref into these copies, not into the caller's arrays.
        float[][] output = { (float[])left.Clone(), (float[])right.Clone() };
        for (int i = 0; i < left.Length; i++)
            effect.NextSample(ref output[0][i], ref output[1][i]);
        return output;
    }

    /// <summary>
    /// One sample at 1 after ten silent ones.
    /// </summary>
    private static float[] Impulse(int length)
    {
        float[] samples = new float[length];
        samples[10] = 1f;
        return samples;
    }

    private static int NextSound(float[] samples, int after)
    {
        // Gives -1 if no later sample is non-zero; passing -1 as after searches from index 0.
        return Array.FindIndex(samples, after + 1, value => value != 0);
    }

    [Fact]
    public void FilterModesKeepTheirBandAndHigherOrdersCutMore()
    {
        Filter.FilterOrder second = Filter.FilterOrder.Second_12db_oct;
        // Cutoff 0.1 lies between tones 0.01 and 0.6, so low and high pass each keep one tone and
        // drop the other.
        Assert.InRange(Peak(Tuned(Filter.FilterMode.LowPass, second, 0.1f).Process, 0.01), 0.95f, 1.05f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.LowPass, second, 0.1f).Process, 0.6), 0f, 0.05f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.HighPass, second, 0.1f).Process, 0.01), 0f, 0.05f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.HighPass, second, 0.1f).Process, 0.6), 0.95f, 1.05f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.BandPass, second, 0.1f).Process, 0.1), 0.95f, 1.05f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.BandPass, second, 0.1f).Process, 0.01), 0f, 0.1f);
        Assert.InRange(Peak(Tuned(Filter.FilterMode.BandPass, second, 0.1f).Process, 0.6), 0f, 0.1f);
        float first = Peak(Tuned(Filter.FilterMode.LowPass, Filter.FilterOrder.First_06db_oct, 0.1f).Process, 0.4);
        float fourth = Peak(Tuned(Filter.FilterMode.LowPass, Filter.FilterOrder.Fourth_24db_oct, 0.1f).Process, 0.4);
        // Fourth order must peak below half the cube of first order: a first peak of 0.25 demands
        // under about 0.0078.
        Assert.True(fourth < first * first * first / 2, first + " then " + fourth);
    }

    [Fact]
    public void DelayEchoesAfterTheDelayAndFades()
    {
        Delay delay = new Delay(0.25f);
        delay.effectEnabled = true;
        delay.SetDelay(0.5f); // 0.125 s, 5512 samples at 44.1 kHz
        delay.SetDecay(0.5f);
        delay.SetMixLevel(0.5f);
        float[] output = Run(delay, Impulse(12000), new float[12000])[0];
        int first = NextSound(output, 10);
        int second = NextSound(output, first);
        // 0.125 s is 5512.5 samples, so a gap of 5512 or 5513 passes.
        Assert.InRange(first - 10, 5512, 5513);
        Assert.InRange(second - first, 5512, 5513);
        Assert.True(output[second] < output[first] && output[first] < output[10]);
    }

    [Fact]
    public void DistortionClipsLinearlyAtTheGainsLimitAndShapesLogarithmically()
    {
        Distortion distortion = new Distortion();
        distortion.effectEnabled = true;
        // Repeats the value 500 times so the check reads a steady output; l and r are reset each
        // pass because NextSample overwrites them.
        Func<float, float> settled = value =>
        {
            float l = value, r = value;
            for (int i = 0; i < 500; i++)
            {
                l = value;
                r = value;
                distortion.NextSample(ref l, ref r);
            }
            return l;
        };
        // Linear mode: 0.1 becomes 0.1 / 0.52, about 0.192, while 1 and -3 both stop at a
        // magnitude of 0.5.
        Assert.Equal(0.1f / 0.52f, settled(0.1f), 3);
        Assert.Equal(0.5f, settled(1f), 3);
        Assert.Equal(-0.5f, settled(-3f), 3);
        distortion.SetDistortionMode(Distortion.DistortionMode.Logarithmic);
        // Logarithmic mode: 0.5 gives log2(1.5), about 0.585, and -1 gives -1, both fitting log2(1
        // + |x|) with the sign kept.
        Assert.Equal((float)Math.Log(1.5, 2), settled(0.5f), 3);
        Assert.Equal(-1f, settled(-1f), 3);
    }

    [Fact]
    public void EqualizerBandsRaiseOrLowerATone()
    {
        foreach (int bands in new[] { 3, 8 })
        {
            int band = bands == 3 ? 0 : 3;
            double tone = bands == 3 ? 0.01 : 0.05;
            foreach (float level in new[] { 1f, 0.5f, 0f })
            {
                Equalizer equalizer = new Equalizer(bands);
                equalizer.effectEnabled = true;
                equalizer.SetBandLevel(band, level);
                float peak = Peak(value => { float r = value; equalizer.NextSample(ref value, ref r); return value; }, tone);
                // The peak must lie within 0.1 of twice the level: about 2 at level 1, the input's
                // own 1 at level 0.5, and silence at level 0.
                Assert.InRange(peak, 2 * level - 0.1f, 2 * level + 0.1f);
            }
        }
        // With 5 bands, samples must pass through unchanged even though the effect is on and a
        // band is set.
        Equalizer unsupported = new Equalizer(5);
        unsupported.effectEnabled = true;
        unsupported.SetBandLevel(0, 1f);
        Assert.Equal(new[] { new[] { 1f }, new[] { 0.5f } }, Run(unsupported, new[] { 1f }, new[] { 0.5f }));
    }

    [Fact]
    public void GainBoosterScalesAndReportsTheVolumeLevel()
    {
        GainBooster booster = new GainBooster();
        booster.effectEnabled = true;
        booster.SetGain(0.5f);
        // Gain 0.5 passes samples unchanged; the expected level is 0.15 times sqrt 2, about 0.212,
        // with 0.15 being the mean of |0.2| and |-0.1|.
        Assert.Equal(new[] { new[] { 0.2f }, new[] { -0.1f } }, Run(booster, new[] { 0.2f }, new[] { -0.1f }));
        Assert.Equal(0.15f * (float)Math.Sqrt(2), booster.GetVolumeLevel(), 5);
        booster.SetGain(1f);
        // At gain 1 the factor 19 / (sqrt 20 - 1) is about 5.47, so 0.2 becomes about 1.094.
        float boost = 19f / ((float)Math.Sqrt(20) - 1f);
        Assert.Equal(0.2f * boost, Run(booster, new[] { 0.2f }, new[] { 0.2f })[0][0], 4);
        Assert.Equal(1f, booster.GetVolumeLevel());
    }

    [Fact]
    public void ReverbLeavesATailAfterAnImpulse()
    {
        Reverb reverb = new Reverb(4);
        reverb.effectEnabled = true;
        reverb.SetDecay(0.5f);
        reverb.SetMixLevel(0.5f);
        float[] output = Run(reverb, Impulse(44100), Impulse(44100))[0];
        Assert.NotEqual(0f, output[10]);
        // The first reflection must fall between samples 5512 and 11100, and more than 100
        // non-zero samples must form the tail.
        Assert.InRange(NextSound(output, 10), 5512, 11100);
        Assert.True(Array.FindAll(output, value => value != 0).Length > 100);
    }

    [Fact]
    public void StereoEnhancerFeedsEachChannelTheOtherDelayedByItsPhase()
    {
        StereoEnhancer enhancer = new StereoEnhancer();
        enhancer.effectEnabled = true;
        enhancer.SetLevel(0.5f);
        enhancer.SetPhase(0, 0.01f); // 11 samples at 44.1 kHz
        enhancer.SetPhase(1, 0.02f); // 22 samples
        float[][] fromLeft = Run(enhancer, Impulse(100), new float[100]);
        Assert.Equal(0.5f, fromLeft[0][10]);
        // A left impulse at 10 reaches the right channel at 21 (phase 0, 11 samples later); a
        // right impulse reaches the left at 32 (phase 1, 22 samples later).
        Assert.Equal(21, NextSound(fromLeft[1], -1));
        Assert.Equal(32, NextSound(Run(enhancer, new float[100], Impulse(100))[0], -1));
        // With default settings the other channel hears the impulse 551 samples late (561 - 10),
        // about 12.5 ms at 44.1 kHz.
        float[][] halfBuffer = Run(new StereoEnhancer { effectEnabled = true }, new float[600], Impulse(600));
        Assert.Equal(561, NextSound(halfBuffer[0], -1));
    }

    [Fact]
    public void EffectsNotEnabledLeaveSamplesAsTheyAre()
    {
        SoundEffect[] effects = { new Delay(0.25f), new Distortion(), new Equalizer(3), new GainBooster(), new Reverb(2), new StereoEnhancer() };
        foreach (SoundEffect effect in effects)
            Assert.Equal(new[] { new[] { 0.3f }, new[] { -0.7f } }, Run(effect, new[] { 0.3f }, new[] { -0.7f }));
    }
}

/*
 * Scales both channels by a gain and keeps the mean absolute level of the last processed pair for
 * a meter. GetVolumeLevel scales that by √2 and clamps it to 0..1.
 */
using UnityEngine;

public class GainBooster : SoundEffect
{
    private float _gain;
    private float volume;

    public GainBooster()
    {
        _gain = 1f;
        volume = 0f;
    }

    public override void NextSample(ref float sample_l, ref float sample_r)
    {
        if (effectEnabled)
        {
            sample_l *= _gain;
            sample_r *= _gain;
            UpdateVolumeLevel(sample_l, sample_r);
        }
    }

    private void UpdateVolumeLevel(float sample_l, float sample_r)
    {
        volume = ((Mathf.Abs(sample_l) + Mathf.Abs(sample_r)) / 2);
    }
    public float GetVolumeLevel()
    {
        return Mathf.Clamp01(volume * Mathf.Sqrt(2));
    }

    public void SetGain(float gain)//0-1
    {
        // Gain 0 gives 0 and 0.5 gives 1. Gain 1 gives 19 / 3.47, about 5.47.
        _gain = ((Mathf.Pow(20f, gain) - 1f) / (Mathf.Pow(20f, 0.5f) - 1f));
    }
}

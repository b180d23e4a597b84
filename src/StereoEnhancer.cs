using UnityEngine;

/// <summary>
/// Cross-feeds the channels: each output mixes its own input with the other channel, delayed by
/// that channel's phase.
/// </summary>
public class StereoEnhancer : SoundEffect
{
    private const int FACTOR = 40;

    private float _level = 0.5f; //mixing level wet/dry
    private int _phase_l; //Number of samples delayed
    private int _phase_r; //Number of samples delayed

    private int N_BUF; //Size of the buffers (dependent on the sampling rate)
    private float[] buffer_l; //Buffer left channel
    private float[] buffer_r; //Buffer right channel
    private int position; //writing position in the buffers

    //Auxiliary variables
    private int out_pos_l; //Previous frame of the left channel in the buffer
    private int out_pos_r; //Previous frame of the right channel in the buffer

    public StereoEnhancer()
    {
        // Integer division: 44100 Hz gives 1102 samples.
        N_BUF = AudioSettings.outputSampleRate / FACTOR;

        _level = 0.5f;
        _phase_l = _phase_r = N_BUF / 2; //half the buffer size

        buffer_l = new float[N_BUF];
        buffer_r = new float[N_BUF];
        position = 0;
    }
    public override void NextSample(ref float sample_l, ref float sample_r)
    {
        if (effectEnabled)
        {
            // The current sample is written first, so phase 0 reads it straight back with no
            // delay.
            UpdateBuffers(sample_l, sample_r);
            sample_l = (1 - _level) * sample_l + _level * buffer_r[out_pos_r];
            sample_r = (1 - _level) * sample_r + _level * buffer_l[out_pos_l];
        }
    }

    private void UpdateBuffers(float sample_l, float sample_r)
    {
        buffer_l[position] = sample_l;
        buffer_r[position] = sample_r;

        out_pos_l = position - _phase_l;
        out_pos_r = position - _phase_r;

        if (out_pos_l < 0)
            out_pos_l += N_BUF;
        if (out_pos_r < 0)
            out_pos_r += N_BUF;

        position++;
        if (position == N_BUF)
            position = 0;
    }

    public void SetLevel(float level)//0-1
    {
        _level = Mathf.Clamp01(level);
    }
    /*In this implementation, the maximum phase is N_BUF samples (buffer size).
     * N_BUF is the sampling rate divided by FACTOR, so the maximum phase is about 25 ms.
     * Ex: N_BUF = 1102 at 44.1kHz,=> phase max = 1102 / 44100 = 25 ms
     * N_BUF = 1200 at 48 kHz, => phase max = 1200 / 48000 = 25 ms
     */
    public void SetPhase(int channel, float phase)//0.0-1.0
    {
        if (channel == 0) //left channel
        {
            // Phase 1.0 gives N_BUF, which wraps to the current position and so acts like phase 0.
            // Channels other than 0 and 1 are ignored.
            _phase_l = (int)((N_BUF) * (Mathf.Clamp01(phase)));
        }
        else if (channel == 1) //right channel
        {
            _phase_r = (int)((N_BUF) * (Mathf.Clamp01(phase)));
        }

    }
}

/*
 * Adds a feedback echo to a stereo pair, one sample at a time, using a circular buffer per
 * channel. The write index advances by one per sample. Reads come from delaySamples behind it,
 * wrapping at the buffer end. SetDelay sets the delay as a sample offset and clears both buffers
 * whenever that offset changes.
 */
using UnityEngine;

public class Delay : SoundEffect
{

    private const int bufferSizeMultiplier = 2;

    //Effect variables
    private float maxDelay;
    private int delaySamples;
    private float decayLevel;
    private float feedbackLevel;
    private float mixLevel;
    private float amp; //Auxiliary variable for amplitude adjustment

    //Circular delay buffers
    private int bufferSize;

    private float[] buffer_l;
    private float[] buffer_r;

    private int delayReader;
    private int delayWriter;

    //Auxiliary variables
    private int indexPrevious;
    private int indexCurrent;

    private float dataFinal_l;
    private float dataFinal_r;

    private float dataCurrent_l;
    private float dataCurrent_r;


    // Use this for initialization
    public Delay(float maxDelaySeconds)
    {
        maxDelay = maxDelaySeconds;
        // The multiplier appears twice, so the buffer holds four times maxDelay in samples. For
        // example, 0.25 s at 48000 Hz gives 48000 entries.
        bufferSize = (int)(bufferSizeMultiplier * maxDelay * AudioSettings.outputSampleRate * bufferSizeMultiplier);

        amp = 1;

        Reset();
    }
    public void Reset()
    {
        // Writing starts at the last index and wraps to 0 after the first sample.
        delayWriter = bufferSize - 1;

        //Creation of buffers
        buffer_l = new float[bufferSize];
        // Fresh arrays are zero-filled, so any echo in progress is dropped.
        buffer_r = new float[bufferSize];
    }



    public override void NextSample(ref float sample_l, ref float sample_r)
    {
        if (effectEnabled)
        {
            //Point to the corresponding samples on the buffers
            delayReader = delayWriter - delaySamples;
            if (delayReader < 0)
            {
                // For example, with the writer at 10, a delay of 100 samples and a buffer of
                // 48000, reading starts at 47910.
                delayReader = delayReader + bufferSize; //Circular buffers
            }

            indexCurrent = delayReader;

            indexPrevious = delayReader - 1;
            if (indexPrevious < 0)
            {
                indexPrevious = indexPrevious + bufferSize;
            }


            //Delay algorithm
            dataCurrent_l = buffer_l[indexCurrent];
            dataCurrent_r = buffer_r[indexCurrent];

            // The delayed sample is fed back into what gets stored, so echoes repeat and fade by
            // feedbackLevel on each pass.
            dataFinal_l = sample_l + dataCurrent_l * feedbackLevel;
            dataFinal_r = sample_r + dataCurrent_r * feedbackLevel;

            //Store samples and incoming sound in circular buffers
            buffer_l[delayWriter] = dataFinal_l;
            buffer_r[delayWriter] = dataFinal_r;

            //Retake the final algorithm for mixing
            sample_l = (1 - mixLevel) * sample_l + (dataFinal_l / 2 + dataCurrent_l * decayLevel / 2) * mixLevel;
            sample_r = (1 - mixLevel) * sample_r + (dataFinal_r / 2 + dataCurrent_r * decayLevel / 2) * mixLevel;
            sample_l = sample_l * amp;
            sample_r = sample_r * amp;

            //Increment the buffers indices
            delayWriter++;
            // Wraps the write index so that it stays inside the buffer.
            if (delayWriter > bufferSize - 1)
            {
                delayWriter = 0;
            }

        }


    }

    public void SetDelay(float delay) // 0 - maxDelay
    {
        // bufferSize / 4 equals maxDelay × sample rate, so this is delay × maxDelay × rate. For
        // example, 0.5 × 0.25 × 48000 gives 6000 samples.
        int aux = (int)((delay * bufferSize) / (bufferSizeMultiplier * bufferSizeMultiplier));

        if (delaySamples != aux)
        {
            delaySamples = aux;
            Reset();
        }
    }
    public void SetDecay(float decay) // 0 - 1
    {
        // Feedback takes the full value, and the wet tap takes half of it.
        decayLevel = decay / 2;
        feedbackLevel = decay;
    }
    public void SetMixLevel(float mix) //0 - 1
    {
        mixLevel = Mathf.Clamp01(mix);//Keep value between 0 and 1
        // amp is taken from the unclamped argument. For example, mix 0.5 gives mixLevel 0.5 and
        // amp 1.5.
        amp = 1 + mix;
    }
}

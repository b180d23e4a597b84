/*
 * Builds a reverb from a series of Delay lines, each with a maximum delay of 0.25 s. Every line
 * processes the sample pair in turn, and the result is then scaled by amp.
 */
using UnityEngine;

public class Reverb : SoundEffect {

    private const float baseDelay = 0.25f;
    private const int randomSeed = 6272894;

    private int delayLinesNumber;

    private Delay[] delayLine;

    private float amp;

	// Use this for initialization
    public Reverb(int delayLines)
    {
        delayLinesNumber = delayLines;
        delayLine = new Delay[delayLinesNumber];

        // Seeding Unity's shared Random gives the same delay spread on each construction. It also
        // resets the sequence for any other user of Random.
        Random.seed = randomSeed;

        for(int i = 0; i < delayLinesNumber; i++)
        {
            delayLine[i] = new Delay(baseDelay);

            // A value of 0.5 to 1 times the 0.25 s maximum delay gives about 0.125 to 0.25 s per
            // line.
            delayLine[i].SetDelay(Random.Range(0.5f,1));

            delayLine[i].Reset();

            delayLine[i].effectEnabled = true;

        }

        amp = 1;
    }
	
	public override void NextSample(ref float sample_l, ref float sample_r) {
		if (effectEnabled)
        {
            for (int i = 0; i < delayLinesNumber; i++)
            {
                // The lines run in series, so each one echoes the output of the line before it.
                delayLine[i].NextSample(ref sample_l, ref sample_r);
            }

            sample_l = sample_l * amp;
            sample_r = sample_r * amp;
        }
	}

    public void SetDecay(float decay)
    {
        // Halved before passing on; decay 1 gives each line a feedback of 0.5.
        decay *= 0.5f;

        for (int i = 0; i < delayLinesNumber; i++)
        {
            delayLine[i].SetDecay(decay);
        }
    }

    public void SetMixLevel(float mix)
    {
        mix *= 0.4f;

        for (int i = 0; i < delayLinesNumber; i++)
        {
            delayLine[i].SetMixLevel(mix);
        }

        // Mix 1 gives 0.4 per line, and each line then sets its own amp to 1.4. The overall amp
        // becomes 1.8.
        amp = 1 + 2 * mix;
            
    }
}

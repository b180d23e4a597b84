/*
 * Base for effects that rewrite a stereo sample pair in place.
 */
using UnityEngine;

public abstract class SoundEffect
{
    public bool effectEnabled;
    public abstract void NextSample(ref float sample_l, ref float sample_r);
}

/*
 * Applies a 3-band or 8-band equalizer to a stereo pair. Each band has its own filter for left and
 * right. The first band is low-pass, the last is high-pass, and the bands in between are
 * band-pass. Each band's filtered copy of the dry input is scaled by its level and added back to
 * the sample.
 */
using UnityEngine;

public class Equalizer : SoundEffect
{

    /// <summary>
    /// Cutoff values per band, as passed to Filter.SetCutoff. The first row is used for 3 bands and
    /// the second for 8.
    /// </summary>
    private static float[][] F_BANDS = new float[][]{ new float[]{0.15f, 0.4f, 0.6f},
													  new float[]{0.002f, 0.008f, 0.025f, 0.05f, 0.1f, 0.25f, 0.45f, 0.9f}};
    private int N_BANDS;

    private float[] _band_level;
    private Filter[][] band_filter;

    //Auxiliary variables
    private float buff_l;
    private float buff_r;


    public Equalizer(int num_bands)
    {

        // For any other count the constructor returns early, leaving N_BANDS at 0 and the arrays
        // null. NextSample's loop then runs zero times, and SetBandLevel returns at once for any
        // band of 0 or more.
        if (num_bands != 8 && num_bands != 3)
        {
            Debug.LogError("Equalizer: " + num_bands + " channels not supported, 3 or 8 expected");
            return;
        }


        N_BANDS = num_bands;

        _band_level = new float[N_BANDS];
        band_filter = new Filter[N_BANDS][];

        for (int i = 0; i < N_BANDS; i++)
        {
            // All levels start at 0, so an enabled equalizer passes the input unchanged until a
            // band is set.
            _band_level[i] = 0f;
            band_filter[i] = new Filter[2];
            for (int j = 0; j < 2; j++)
            {
                band_filter[i][j] = new Filter();

                if (i == 0)
                {
                    band_filter[i][j].SetFilterMode(Filter.FilterMode.LowPass);
                    // The edge bands are first order with 3 bands. With 8 bands, the lowest is
                    // third order and the highest fourth order.
                    band_filter[i][j].SetFilterOrder(N_BANDS == 3 ? Filter.FilterOrder.First_06db_oct : Filter.FilterOrder.Third_18db_oct);
                }
                else if (i == N_BANDS - 1)
                {
                    band_filter[i][j].SetFilterMode(Filter.FilterMode.HighPass);
                    band_filter[i][j].SetFilterOrder(N_BANDS == 3 ? Filter.FilterOrder.First_06db_oct : Filter.FilterOrder.Fourth_24db_oct);
                }
                else
                {
                    band_filter[i][j].SetFilterMode(Filter.FilterMode.BandPass);
                    band_filter[i][j].SetFilterOrder(N_BANDS == 3 ? Filter.FilterOrder.Second_12db_oct : Filter.FilterOrder.Second_12db_oct);
                }
                band_filter[i][j].SetCutoff(F_BANDS[N_BANDS == 3 ? 0 : 1][i]);
                band_filter[i][j].SetResonance(0);
            }
        }
    }


    public override void NextSample(ref float sample_l, ref float sample_r)
    {
        if (effectEnabled)
        {
            // Each filter is fed the dry input, not the sum built so far, so the bands do not feed
            // into each other.
            buff_l = sample_l;
            buff_r = sample_r;
            for (int i = 0; i < N_BANDS; i++)
            {
                sample_l += _band_level[i] * band_filter[i][0].Process(buff_l);
                sample_r += _band_level[i] * band_filter[i][1].Process(buff_r);
            }
        }
    }
    /*band: number of the band (0-7 or 0-2 depending on the number specified when created Equalizer)
     *level: range of frequency boost (0-1)
     */
    public void SetBandLevel(int band, float level)
    {
        if (band >= N_BANDS)
        {
            return;
        }
        // Maps 0..1 to -1..+1. Level 0 removes that band's filtered copy, 0.5 leaves the input as
        // it was, and 1 adds the band once more.
        _band_level[band] = Mathf.Clamp(2 * level - 1, -1, 1);
    }
}

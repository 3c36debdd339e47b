/*
 * Approximates sine and cosine by lookup in two 1024-entry tables filled by InitTab. InitTab must
 * run first, because until then Sine and Cose index null arrays.
 */
using UnityEngine;

public static class CosSinFast
{
    static int lookupTableSize = 1024;

    static float[] mSin;
    static float[] mCos;
    static float indexPerRadian;

    public static void InitTab()
    {
        mCos = new float[lookupTableSize];
        mSin = new float[lookupTableSize];

        // 1024 / 2π gives about 162.97 table entries per radian.
        indexPerRadian = lookupTableSize / Config.TwoPi;

        var angleStep = Config.TwoPi / lookupTableSize;

        float angle = 0f;
        for (var i = 0; i < lookupTableSize; i++)
        {
            mSin[i] = Mathf.Sin(angle);
            mCos[i] = Mathf.Cos(angle);
            angle += angleStep;
        }

    }

    public static float Sine(float radians)
    {
        // Wraps the angle into [0, 2π) and then floors it to an entry. For example, π/2 maps to
        // about index 256, and the clamp keeps values just under 2π from reaching index 1024.
        radians = Mathf.Repeat(radians, Config.TwoPi);

        //index = 0; radians = 0
        //index = lookupTableSize; radians = TWO_PI
        return mSin[Mathf.Clamp(Mathf.FloorToInt(radians * indexPerRadian), 0 , lookupTableSize-1)];
    }

    public static float Cose(float radians)
    {
        radians = Mathf.Repeat(radians, Config.TwoPi);
        return mCos[Mathf.Clamp(Mathf.FloorToInt(radians * indexPerRadian), 0, lookupTableSize - 1)];
    }
}

/*
 * Averages a window with the same linearly falling weights. When the newest steps do not all move
 * the same way, the newest mStabilityCheckSize values count for half. Both the weighted total and
 * weightSum lose the same halved amount, so the result stays a normalized average.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class WeightedMovingAverageFilter3
{
    private int mWindowSize;
    private int mStabilityCheckSize;
    private float[] mWeights;
    private float mSum;
    private Queue<float> mQueue = new Queue<float>();

    public WeightedMovingAverageFilter3(int windowSize, int stabilityCheckSize)
    {
        mWindowSize = windowSize;
        mStabilityCheckSize = stabilityCheckSize;
        mWeights = new float[mWindowSize];
        var weight = 1.0f;
        var weightDelta = weight / (mWindowSize - 1);
        float totalWeight = 0;
        for (var i = 0; i < mWindowSize; i++)
        {
            mWeights[i] = weight;
            totalWeight += weight;
            weight -= weightDelta;
        }

        for (var i = 0; i < mWindowSize; i++)
        {
            mWeights[i] /= totalWeight;
        }
    }

    public float Filter(float value)
    {
        mSum += value;
        mQueue.Enqueue(value);

        if (mQueue.Count > mWindowSize)
        {
            mSum -= mQueue.Dequeue();
        }

        var isStable = IsStable(mStabilityCheckSize);

        if (mQueue.Count < mWindowSize)
        {
            return mSum / mQueue.Count;
        }

        var weightSum = mWeights.Sum();
        float average = 0;

        for (var i = 0; i < mQueue.Count; i++)
        {
            if (!isStable && i < mStabilityCheckSize)
            {
                
                   // Example with window 4: weights 0.5, 0.333, 0.167 and 0. An unstable check of
                   // size 2 halves the first two to 0.25 and 0.167. Dividing by the reduced sum
                   // 0.583 makes the three newest values count about 0.43, 0.29 and 0.29.
                   average += mQueue.ElementAt(mQueue.Count - i - 1) * mWeights[i] *0.5f;
                   weightSum -= mWeights[i] * 0.5f;
            }
            else
            {
                average += mQueue.ElementAt(mQueue.Count - i - 1) * mWeights[i] ;
            }
        }

        return average / weightSum;
    }

    /// <summary>
    /// Compares the sign of the newest step with each of the next checkSize−1 older steps. A
    /// checkSize of 1 or less therefore always reports stable. Math.Sign gives 0 for a flat step,
    /// so a flat step next to a rising one counts as unstable.
    /// </summary>
    private bool IsStable(int checkSize)
    {
        if (mQueue.Count <= checkSize)
        {
            return true;
        }

        var lastDiff = mQueue.ElementAt(mQueue.Count - 1) - mQueue.ElementAt(mQueue.Count - 2);

        for (var i = 2; i <= checkSize; i++)
        {
            var currentDiff = mQueue.ElementAt(mQueue.Count - i) - mQueue.ElementAt(mQueue.Count - i - 1);
            if (Math.Sign(lastDiff) != Math.Sign(currentDiff))
            {
                return false;
            }
        }

        return true;
    }

    public void Clear()
    {
        mSum = 0;
        mQueue.Clear();
    }
}

/*
 * Averages the last windowSize values with linearly falling weights, where slot 0 is the largest
 * and pairs with the newest value. While the window fills, it returns the plain running mean.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class WeightedMovingAverageFilter          
{
    private int mWindowSize;
    private float[] mWeights;
    private float mSum;
    private Queue<float> mQueue = new Queue<float>();

  
    public WeightedMovingAverageFilter(int windowSize)
    {
        mWindowSize = windowSize;
        mWeights = new float[mWindowSize];
        var weight = 1.0f;
        // Example with window 3: raw weights 1, 0.5 and 0 sum to 1.5, so they normalize to 0.667,
        // 0.333 and 0. The oldest value therefore carries no weight.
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
            // mSum is only read during warm-up, so after overflow its value no longer matters.
            mSum -= mQueue.Dequeue()*mWeights[0];
        }

        if (mQueue.Count < mWindowSize)
        {
            return mSum / mQueue.Count;
        }
        var weightSum = mWeights.Sum();
        float average = 0;
        for(var i = 0; i < mQueue.Count; i++){
            average += mQueue.ElementAt(mQueue.Count-i-1) * mWeights[i];
        }

        return average / weightSum;
    }

    public void Clear()
    {
        mSum = 0;
        mQueue.Clear();
       
    }
}

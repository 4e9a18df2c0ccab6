/*
 * Smooths values over a window by first pulling each new value toward the current average, then
 * averaging. A gap of 1.5 to 8 keeps 40% of its size, and a gap of 8 or more keeps 50%. Whenever
 * count is 3 or less, only 10% is kept. The stored value is returned until the queue overflows.
 * After that, a weighted average taken from the tail of mWeights is returned.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;


public class MovingAverageFilter
{
    private int mWindowSize;
    private float mSum;
    private Queue<float> mQueue = new Queue<float>();

    /// <summary>
    /// Window sizes above 10 would index before the start of this table, because average() takes
    /// its last windowSize entries.
    /// </summary>
    private float[] mWeights={0.03f,0.033f,0.033f,0.033f,0.033f, 0.038f,0.05f,0.1f,0.25f,0.4f};
   
    public MovingAverageFilter(int windowSize)
    {
        mWindowSize = windowSize;
    }

    private float average()
    {
        var mean = 0.0f;
        if (mQueue.Count < mWindowSize)
        {
            mean = mSum / mQueue.Count;
        }
        else
        {
            var weightSum = 0.0f;
            for (var i = 0; i < mWindowSize; i++)
            {
                // Example with window 3: weights 0.1, 0.25 and 0.4 apply from oldest to newest.
                // Values 10, 10, 13 give (1 + 2.5 + 5.2) / 0.75 = 11.6.
                var weight = mWeights[mWeights.Length - mWindowSize + i];
                mean += mQueue.ElementAt(i) * weight;
                weightSum += weight;
            }
            mean /= weightSum;
        }
        return mean;
    }
    public float Filter(float value,int count)
    {


        // 非线性跳过选择
        if (mQueue.Count > 1)
        {
            var mean = average();
            var diff = value - mean;
            if (Mathf.Abs(diff) > 1.5&&Mathf.Abs(diff) < 4)
            {
                var setValue = mean + diff * 0.4f;
                if (count <= 3)
                {
                    setValue = mean + diff * 0.1f;
                }
            
                value = setValue;
            }
        
            if (Mathf.Abs(diff) >= 4&&Mathf.Abs(diff) < 8)
            {
                var setValue = mean + diff * 0.4f;
                if (count <= 3)
                {
                    setValue = mean + diff * 0.1f;
                }

                // 跳过选择
                value =setValue;
            }
        
            if (Mathf.Abs(diff) >= 8)
            {
                var setValue = mean + diff * 0.5f;
                if (count <= 3)
                {
                    setValue = mean + diff * 0.1f;
                }

                value =setValue;
            }
        }
        mSum += value;
        mQueue.Enqueue(value);
        if (mQueue.Count > mWindowSize)
        {
            mSum -= mQueue.Dequeue();
        }
        else
        {
            return value;
        }
        
        return average();
    }

    public void Clear()
    {
        mSum = 0;
        mQueue.Clear();
    }
}

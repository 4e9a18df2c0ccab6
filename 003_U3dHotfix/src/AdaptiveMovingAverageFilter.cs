/*
 * Smooths a stream of floats over a fixed window. While the window is still filling, it returns
 * the plain running mean. Once the window is full, it returns a weighted average in which weight
 * slot 0 multiplies the newest value. Each overflow shifts the weights one slot toward index 0 and
 * refills the last slot with 1.0. A branch gated by mIsAdaptive tracks direction reversals and
 * rewrites that last weight before averaging.
 */
using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class AdaptiveMovingAverageFilter
{
    private int mWindowSize;
    private float[] mWeights;
    private float mSum;
    private Queue<float> mQueue = new Queue<float>();
    private int mKeepCount;
    private int mLastDirection;
    private int mConsecutiveCount;
    private bool mIsAdaptive;

    public AdaptiveMovingAverageFilter(int windowSize, int keepCount)
    {
        mWindowSize = windowSize;
        mWeights = new float[mWindowSize];

        var equalWeight = 1.0f / mWindowSize; // Equal weights for all values
        for (int i = 0; i < mWindowSize; i++)
        {
            mWeights[i] = equalWeight;
        }

        mKeepCount = keepCount;
        mLastDirection = 0;
        mConsecutiveCount = 0;
        mIsAdaptive = false;
    }

    public float Filter(float value)
    {
        mSum += value;
        mQueue.Enqueue(value);

        if (mQueue.Count > mWindowSize)
        {
            // mSum is only read while the queue is shorter than the window, so after the first
            // overflow its value no longer changes any result.
            mSum -= mQueue.Dequeue()*mWeights[0];
            // Example with window 3 and weights 1/3 each: the fourth value leaves 1/3, 1/3, 1.0,
            // so the oldest value gets 1.0/1.667 = 0.6 of the total. After two more overflows, all
            // three slots hold 1.0.
            for (int i = 0; i < mWindowSize - 1; i++)
            {
                mWeights[i] = mWeights[i + 1];
            }

            mWeights[mWindowSize - 1] = 1.0f;
        }

        // At exactly windowSize values no shift has happened yet, so the weighted branch below
        // still returns the plain mean.
        if (mQueue.Count < mWindowSize)
        {
            return mSum / mQueue.Count;
        }

        if (!mIsAdaptive)
        {
            var totalWeight = mWeights.Sum();
            float weightedAverage = 0;
            for (int i = 0; i < mQueue.Count; i++)
            {
                weightedAverage += mQueue.ElementAt(mQueue.Count - i - 1) * mWeights[i];
            }

            return weightedAverage / totalWeight;
        }


        // This reset path skips the averaging and falls through to the final return, so that call
        // yields 0.
        if (mConsecutiveCount >= mKeepCount)
        {
            mIsAdaptive = false;
            mLastDirection = 0;
            mConsecutiveCount = 0;
        }
        else
        {
            var equalWeight = 1.0f / mWindowSize;
            // 判断用户移动方向
            if (mLastDirection == 0)
            {
                // The count goes up only when the direction flips, and drops to 0 when the
                // direction repeats.
                if (value > mQueue.Last())
                {
                    mLastDirection = 1;
                    mConsecutiveCount = 1;
                }
                else if (value < mQueue.Last())
                {
                    mLastDirection = -1;
                    mConsecutiveCount = 1;
                }
            }
            else if (mLastDirection == 1)
            {
                if (value < mQueue.Last())
                {
                    mLastDirection = -1;
                    mConsecutiveCount++;
                }
                else
                {
                    mConsecutiveCount = 0;
                }
            }
            else if (mLastDirection == -1)
            {
                if (value > mQueue.Last())
                {
                    mLastDirection = 1;
                    mConsecutiveCount++;
                }
                else
                {
                    mConsecutiveCount = 0;
                }
            }

//根据当前value,进行权重的累加和调节
            if (mConsecutiveCount >= mKeepCount)
            {
                mWeights[mWindowSize - 1] = equalWeight;
            }
            else
            {
                mWeights[mWindowSize - 1] = equalWeight / 2;
            }

            // A single right-to-left pass of adjacent swaps carries the smallest weight down to
            // index 0, where it meets the newest value. For example, 1/3, 1/3, 1/6 becomes 1/6,
            // 1/3, 1/3.
            for (int i = mWindowSize - 2; i >= 0; i--)
            {
                if (mWeights[i] > mWeights[i + 1])
                {
                    var temp = mWeights[i];
                    mWeights[i] = mWeights[i + 1];
                    mWeights[i + 1] = temp;
                }
            }


            var totalWeight = mWeights.Sum();

            float weightedAverage = 0;

            for (int i = 0; i < mQueue.Count; i++)
            {
                weightedAverage += mQueue.ElementAt(mQueue.Count - i - 1) * mWeights[i];
            }

            return weightedAverage / totalWeight;
        }


        return 0;
    }

    public void Clear()
    {
        mSum = 0;
        mQueue.Clear();
        mLastDirection = 0;
        mConsecutiveCount = 0;
        mIsAdaptive = false;

        var equalWeight = 1.0f / mWindowSize;
        for (int i = 0; i < mWindowSize; i++)
        {
            mWeights[i] = equalWeight;
        }
    }
}

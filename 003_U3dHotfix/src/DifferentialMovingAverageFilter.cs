/*
 * Returns the first value unchanged. Every later value is fed into a MovingAverageFilter with
 * count 0, which pulls large jumps to 10% of their gap from its mean. The smoothed result is
 * returned only when the change from the previous raw value exceeds mThreshold. Smaller changes
 * return the raw value, but still update the inner history.
 */
using System;
using UnityEngine;

public class DifferentialMovingAverageFilter
{
    
    private MovingAverageFilter _filter1;
    private float mThreshold;
    private bool mIsFirstValue;
    private float mPreviousValue;

    public DifferentialMovingAverageFilter(float threshold, int windowSize)
    {
        _filter1=new MovingAverageFilter(windowSize);
        mThreshold = threshold;
       
        mIsFirstValue = true;
    }
    public float Filter(float value)
    {
        if (mIsFirstValue)
        {
            mPreviousValue = value;
            mIsFirstValue = false;
            return value;
        }

        var diff = Math.Abs(value - mPreviousValue);
         Debug.Log($"fre={value}  preFre={mPreviousValue}  diff={value-mPreviousValue}   ");

         mPreviousValue = value;
        if (diff > mThreshold)
        {
            
          var res= _filter1.Filter(mPreviousValue,0);
          
          return res;
        }
        _filter1.Filter(value,0);
        return value;
    }

    public void Clear()
    {
        mIsFirstValue = true;
        _filter1.Clear();
    }
}

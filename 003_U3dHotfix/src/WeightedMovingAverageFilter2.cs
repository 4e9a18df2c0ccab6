using System;

using System.Collections.Generic;
using System.Linq;
using UnityEngine;


/// <summary>
/// Each sample is weighted by how close it is to the previous raw input, so sudden jumps count for
/// less.
/// </summary>
public class WeightedMovingAverageFilter2          
{
    private Queue<float> _values;
    private Queue<float> _weights;
    private float _previousValue;
    private bool _isFirst = true;
    private int _windowSize;
    public WeightedMovingAverageFilter2(int windowSize)
    {
        _windowSize = windowSize;
        _values = new Queue<float>(windowSize);
        _weights = new Queue<float>(windowSize);
    }

    public float Filter(float value)
    {
        // The first value is returned as is and never enters the window.
        if (_isFirst)
        {
            _previousValue = value;
            _isFirst = false;
            return value;
        }
        
        // The weight is 2 at diff 0 and 1 at diff 0.5, which makes it continuous at the 0.5
        // threshold. Above that it is 0.5/diff, e.g. diff 2 gives 0.25.
        var diff = Math.Abs(value - _previousValue);
        float weight = 1;
        if (diff > 0.5f)
        {
            weight = 0.5f/diff;
          
        }
        else
        {
            // Reduced the effect of the threshold and range on the influence factor
            weight = (1 + (0.5f - diff) * 2);
        }
       
       
        _values.Enqueue(value);
        _weights.Enqueue(weight);
        if (_values.Count > _windowSize)
        {
            _values.Dequeue();
            _weights.Dequeue();
        }
        float weightedSum = 0;
        float weightSum = 0;
        for (int i = 0; i < _values.Count; i++)
        {
            weightedSum += _values.ElementAt(i) * _weights.ElementAt(i);
            weightSum += _weights.ElementAt(i);
        }
        float weightedAverage =(float) weightedSum / weightSum;

        // The raw input is kept as the reference, not the averaged output.
        _previousValue = value;
        return weightedAverage;
    }

    public void Clear()
    {
        _values.Clear();
        _weights.Clear();
        _previousValue = 0;
        _isFirst = true;
    }
}

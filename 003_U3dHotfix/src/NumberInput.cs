/*
 * Keeps a number clamped to 0..maxNumber and mirrors it into the first Text found on the object or
 * its children.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 数字输入框：数字在 0..maxNumber 之间，显示在子物体的 Text 上
/// SetNumber 设置(超出范围取边界)，GetNumer 读取
/// </summary>
public class NumberInput : MonoBehaviour
{
    int number;
    int _maxNumber = int.MaxValue;

    public int maxNumber
    {
        get { return _maxNumber; }
        set
        {
            _maxNumber = value;
            if (number > _maxNumber)
            {
                SetNumber(_maxNumber);
            }
        }
    }

    public int GetNumer()
    {
        return number;
    }

    public void SetNumber(int num)
    {
        // Example with max 5: 9 becomes 5 and -3 becomes 0; a negative max acts as 0.
        number = Mathf.Clamp(num, 0, Mathf.Max(0, _maxNumber));
        // Passing true also searches inactive children, and the object itself.
        var text = GetComponentInChildren<Text>(true);
        if (text != null)
        {
            text.text = number.ToString();
        }
    }
}

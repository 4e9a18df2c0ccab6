/*
 * Flips its own selected flag on each click of the Button on the same object, ignores clicks while
 * disabled, and keeps the Button's interactable opposite to the disabled flag.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// 可选中的按钮：点一下在选中/未选中之间切换(点击回调里读到的是点击前的状态)
/// setSelected 设置选中，setDisable 禁用(禁用时点击不切换，按钮不可交互)
/// </summary>
public class UIButton : MonoBehaviour
{
    public bool isSelected { get; private set; }
    public bool isDisable { get; private set; }

    Button button;

    void Awake()
    {
        button = GetComponent<Button>();
        if (button != null)
        {
            // Applies a setDisable call made before Awake, when button was still null and only the
            // flag could be set.
            button.interactable = !isDisable;
            button.onClick.AddListener(() => {
                if (!isDisable)
                {
                    setSelected(!isSelected);
                }
            });
        }
    }

    public void setSelected(bool selected)
    {
        isSelected = selected;
    }

    public void setDisable(bool disable)
    {
        isDisable = disable;
        if (button != null)
        {
            button.interactable = !disable;
        }
    }
}

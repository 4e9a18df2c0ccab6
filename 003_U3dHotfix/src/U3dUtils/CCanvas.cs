using UnityEngine;

namespace U3dUtils
{
    public static class CCanvas
    {
        /// <summary>
        /// UI 设计高度，宽度随屏幕比例
        /// </summary>
        public const float cDesignHeight = 750;

        /// <summary>
        /// 当前屏幕下 UI 坐标系的宽高
        /// </summary>
        public static Vector2 uiScreenSize
        {
            get { return new Vector2(Screen.width * cDesignHeight / Screen.height, cDesignHeight); }
        }

        public static Vector2 m_currUIScreenSize
        {
            get { return uiScreenSize; }
        }

        /// <summary>
        /// UI 坐标 / 屏幕像素 的比例，屏幕像素乘它得到 UI 坐标
        /// </summary>
        public static Vector2 uiScreenRatio0
        {
            get { return new Vector2(uiScreenSize.x / Screen.width, uiScreenSize.y / Screen.height); }
        }
    }
}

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
    }
}

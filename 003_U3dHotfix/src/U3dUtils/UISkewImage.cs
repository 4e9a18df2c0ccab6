using UnityEngine.UI;

namespace U3dUtils
{
    /// <summary>
    /// 斜切的图片(平行四边形)，颜色、图片同 Image
    /// </summary>
    public class UISkewImage : Image
    {
    }
}

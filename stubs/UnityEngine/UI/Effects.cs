// Stand-in for UnityEngine.UI's Mask: settings as data only.
using UnityEngine.EventSystems;

namespace UnityEngine.UI
{
    public class Mask : UIBehaviour
    {
        public bool showMaskGraphic = true;

        public RectTransform rectTransform
        {
            get { return (RectTransform)transform; }
        }
    }
}

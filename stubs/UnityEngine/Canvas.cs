// Stand-in for UnityEngine.Canvas and CanvasGroup: UI roots and group alpha as data.
namespace UnityEngine
{
    public sealed class Canvas : Behaviour
    {
        public int sortingOrder;
        public bool overrideSorting;
        public string sortingLayerName = "Default";
    }

    public sealed class CanvasGroup : Behaviour
    {
        public float alpha = 1f;
        public bool interactable = true;
        public bool blocksRaycasts = true;
        public bool ignoreParentGroups;
    }
}

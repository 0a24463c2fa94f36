using UnityEngine;

/// <summary>
/// A panel whose parts slide in and out; each Anim knows where its part is hidden.
/// </summary>
public class Pan : MonoBehaviour
{
    public enum Transition
    {
        None,
        Left,
        Right,
        Top,
        Bottom
    }

    [System.Serializable]
    public class Anim
    {
        public RectTransform target;
        public Transition mode;
        public float delayIn, delayOut, timeIn, timeOut;
        internal Vector2? hiddenPos;

        /// <summary>
        /// Takes the target where it stands as shown; it hides one of its own widths or heights
        /// away, on the side mode names.
        /// </summary>
        public void init()
        {
            Vector2 shown = target.anchoredPosition;
            Vector2 size = target.sizeDelta;
            switch (mode)
            {
                case Transition.Left:
                    hiddenPos = new Vector2(shown.x - size.x, shown.y);
                    break;
                case Transition.Right:
                    hiddenPos = new Vector2(shown.x + size.x, shown.y);
                    break;
                case Transition.Top:
                    hiddenPos = new Vector2(shown.x, shown.y + size.y);
                    break;
                case Transition.Bottom:
                    hiddenPos = new Vector2(shown.x, shown.y - size.y);
                    break;
                default:
                    hiddenPos = shown;
                    break;
            }
        }
    }

    public Anim[] anim = new Anim[0];

    public void SetReadyToShow()
    {
        foreach (Anim a in anim)
        {
            if (a.hiddenPos == null)
            {
                a.init();
            }
            a.target.anchoredPosition = a.hiddenPos.Value;
        }
    }
}

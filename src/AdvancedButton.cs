using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Events;
using UnityEngine.EventSystems;

/// <summary>
/// A button that ignores clicks while a UI animation runs; its sound plays after the listeners, so
/// a listener can still choose the clip.
/// </summary>
public class AdvancedButton : Selectable, IPointerClickHandler
{
    public UI ui;
    public AudioClip clipSound;
    public UnityEvent OnClick = new UnityEvent();

    public void OnPointerClick(PointerEventData eventData)
    {
        if (!enabled || !interactable || (ui != null && ui.inAnim))
        {
            return;
        }

        OnClick.Invoke();

        if (clipSound != null)
        {
            AudioSource.PlayClipAtPoint(clipSound, transform.position);
        }
    }
}

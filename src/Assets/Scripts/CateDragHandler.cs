/*
 * Forwards this object's EventSystem begin, drag and end events to the assigned Cate, so the drag
 * handle can be a different object from the entry it moves.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class CateDragHandler : MonoBehaviour, IBeginDragHandler, IDragHandler, IEndDragHandler
{
    public Cate cat;
    public void OnBeginDrag(PointerEventData eventData)
    {
               cat.StartDrag();
    }

    public void OnDrag(PointerEventData eventData)
    {
        cat.OnDrag();
    }

    public void OnEndDrag(PointerEventData eventData)
    {
        cat.EndDrag();
    }
}

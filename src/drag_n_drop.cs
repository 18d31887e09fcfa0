/*
 * Lets the item in an inventory slot be dragged onto another slot. Pointer down records the slot's
 * position. Dragging moves the slot by the pointer delta and makes it translucent and ignored by
 * raycasts. On release the slot snaps back. If the grandparent of the object under the pointer is
 * an empty slot, the item moves there. A plain target accepts any item; an item leaving a wearing
 * slot is taken off first. A target with a requireItem accepts only items whose type matches it.
 */
using UnityEngine;
using UnityEngine.EventSystems;

public class drag_n_drop : MonoBehaviour, IDragHandler, IBeginDragHandler, IEndDragHandler, IPointerDownHandler
{
   RectTransform target;
   CanvasGroup canvasGroup;

   Vector2 previous_position;
   /// <summary>
   /// An empty value marks an ordinary slot. A non-empty value makes this an equipment slot that
   /// accepts only that item_type.
   /// </summary>
   public string requireItem = "";

   // Start is called before the first frame update
   void Start()
   {
      target = GetComponent<RectTransform>();
      canvasGroup = GetComponent<CanvasGroup>();
   }

   public void OnBeginDrag(PointerEventData eventData)
   {

      if (!GetComponent<slotInventory>().isFull) return;

      canvasGroup.alpha = 0.6f;
      // Without this, the drop raycast would hit the dragged slot itself instead of the slot
      // beneath it.
      canvasGroup.blocksRaycasts = false;
   }
   public void OnDrag(PointerEventData eventData)
   {

      if (!GetComponent<slotInventory>().isFull) return;

      target.anchoredPosition += eventData.delta;


   }
   public void OnEndDrag(PointerEventData eventData)
   {
      if (!GetComponent<slotInventory>().isFull) return;

      canvasGroup.alpha = 1f;
      canvasGroup.blocksRaycasts = true;

      // A drop over nothing only snaps back.
      if (eventData.pointerCurrentRaycast.gameObject == null)
      {
         target.anchoredPosition = previous_position;
      }
      else
      {
         // The raycast hits a child element inside a slot, so the slot component is looked for two
         // levels up.
         if (eventData.pointerCurrentRaycast.gameObject.transform.parent.parent && eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>())
         {
            if (!eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>().isFull)
            {
               slotInventory _target = eventData.pointerCurrentRaycast.gameObject.transform.parent.parent.GetComponent<slotInventory>();
               string targetRequireItem = _target.GetComponent<drag_n_drop>().requireItem;

               if (targetRequireItem == "")
               {
                  if (GetComponent<drag_n_drop>().requireItem != "")
                  {
                     // something wearing -> get from wearingslot
                     GetComponent<wearingSlot>().cancelWearingSlot(GetComponent<slotInventory>().item_id);
                  }

                  SwapItem(_target);
               }
               else
               {
                  if (targetRequireItem == GetComponent<slotInventory>().item_type)
                  {
                     _target.GetComponent<wearingSlot>().applyWearingSlot(GetComponent<slotInventory>().item_id);
                     SwapItem(_target);
                  }
               }


            }

         }
         // The dragged slot always goes back to its start position. Only its contents move,
         // through SwapItem.
         target.anchoredPosition = previous_position;
      }
   }

   void SwapItem(slotInventory targetSlot)
   {
      slotInventory thisSlot = GetComponent<slotInventory>();
      // The item is copied into the target before this slot is cleared, so these two steps cannot
      // be swapped.
      targetSlot.applyInfoToNewSlot(thisSlot);
      thisSlot.clearSlot();
   }

   public void OnPointerDown(PointerEventData eventdata)
   {
      previous_position = target.anchoredPosition;

      if (!GetComponent<slotInventory>().isFull)
      {
         // inventor null cant move
         target.anchoredPosition = previous_position;
      }
   }
}

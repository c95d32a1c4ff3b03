/*
 * One star of the rating widget. Hovering reports its starValue to RateUsManager, and a tap
 * reports it with tapped set. Leaving the star changes nothing, so the last hovered value stays
 * selected.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

public class RateStar : MonoBehaviour, IPointerEnterHandler, IPointerExitHandler {

    public RateUsManager rateUsManager;
    public int starValue = 5;

    public void OnPointerEnter(PointerEventData eventData) {        
       rateUsManager.starHovered(starValue);
    }

    public void OnPointerExit(PointerEventData eventData) {
    }

    public void onTap()
    {
        rateUsManager.starHovered(starValue, true);
    }
}

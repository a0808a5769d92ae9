using UnityEngine;
using UnityEngine.EventSystems;

public class NoHide : MonoBehaviour, IPointerEnterHandler //for keeping the phone shown when pointer on it
{
    [SerializeField]
    private RectTransform phonePosition;
    private Phone phone; 
    private void Start()
    {
        phone = FindObjectOfType<Phone>();
    }

     public void OnPointerEnter(PointerEventData eventData)
    {
        // Keeps the phone raised while the pointer is over this element, since Phone lowers it as
        // soon as the pointer leaves the phone.
        phonePosition.anchoredPosition = phone.endPos; //endpos is the position the phone is shown on
    }
}

// Stand-in for Unity's UnityEngine.EventSystems event data and handler interfaces.
namespace UnityEngine.EventSystems
{
    public interface IEventSystemHandler { }

    public interface IPointerDownHandler : IEventSystemHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }

    public interface IPointerUpHandler : IEventSystemHandler
    {
        void OnPointerUp(PointerEventData eventData);
    }

    public interface IPointerClickHandler : IEventSystemHandler
    {
        void OnPointerClick(PointerEventData eventData);
    }

    public class BaseEventData
    {
    }

    // The data of one pointer (a finger here) as the handlers receive it.
    public class PointerEventData : BaseEventData
    {
        // The object the pointer is over.
        public GameObject pointerEnter { get; set; }
    }
}

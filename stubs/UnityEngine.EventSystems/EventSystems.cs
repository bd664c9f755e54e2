// Stand-in for Unity's event system (UnityEngine.EventSystems): the host calls OnPointerDown itself.
namespace UnityEngine.EventSystems
{
	public class PointerEventData
	{
		public int pointerId { get; set; } = -1;	// -1 = left mouse button, as Unity
	}

	public class EventTrigger : MonoBehaviour
	{
		public virtual void OnPointerDown(PointerEventData eventData) { }
	}
}

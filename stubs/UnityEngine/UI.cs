// Stand-in for the Unity engine: the UI text component (UnityEngine.UI), holding its text.
namespace UnityEngine.UI
{
	public class Text : MonoBehaviour
	{
		public string text { get; set; }
	}
}

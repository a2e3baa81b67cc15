// Stand-in for Unity's UI components: not Unity, only the state that src/ sets and reads.
namespace UnityEngine.UI
{
	public class Image : Component { public float fillAmount = 1; }
	public class Text : Component { public string text = ""; }
	public class Slider : Component { public float value; }
	public class Button : Component { public bool interactable = true; }
}

// Engine stand-in: plain replacements for the Unity UI components that the project's scripts
// call. A text that is set is written to the console.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		string value;

		public string text
		{
			get { return value; }
			set
			{
				this.value = value;
				Debug.Log(gameObject.name + ": " + value);
			}
		}
	}

	public class Image : Component
	{
		public Sprite sprite;
	}
}

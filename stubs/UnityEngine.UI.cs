// Stand-in for Unity's UI package (UnityEngine.UI), not the package itself: the Text, Image and Button
// members that the game's scripts call. A Text prints its name and its new text when the text changes.
using System;

namespace UnityEngine.UI
{
	public class Text : Component
	{
		string shown;

		public string text
		{
			get { return shown; }
			set
			{
				// Prints on change; Unity's Text prints nothing.
				if (shown != value)
				{
					Console.WriteLine(gameObject.name + ": " + value);
				}
				shown = value;
			}
		}
	}

	public class Image : Component
	{
		public float fillAmount;
	}

	public class Button : Component
	{
		public bool interactable = true;
	}
}

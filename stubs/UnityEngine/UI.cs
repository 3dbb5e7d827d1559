// Stand-in for Unity's UI components (UnityEngine.UI) that the game's screens use.
using System;

namespace UnityEngine.UI
{
	public class Slider : Behaviour
	{
		public float minValue = 0, maxValue = 1;
		float current;
		/// <summary>Kept within minValue and maxValue.</summary>
		public float value
		{
			get => current;
			set => current = Math.Clamp(value, minValue, maxValue);
		}
	}

	public class Text : Behaviour
	{
		public string text = "";
	}

	public class Image : Behaviour
	{
		public Sprite sprite;
		/// <summary>The object's RectTransform, where one was added.</summary>
		public RectTransform rectTransform => transform as RectTransform;
	}

	public class Button : Behaviour
	{
		public Image image;
	}
}

// Stand-in for the Android host's views and the small types the app passes to them.
using System;
using Android.Graphics;
using Android.Text;

namespace Android.OS
{
	public class Bundle
	{
	}
}

namespace Android.Graphics
{
	public readonly record struct Color (int Argb)
	{
		public static readonly Color White = new Color (-1);
	}
}

namespace Android.Text
{
	public class TextChangedEventArgs : EventArgs
	{
	}
}

namespace Android.Views
{
	public class View
	{
		public int Id { get; set; }

		public event EventHandler Click;

		/// <summary>
		/// Raises Click, as a tap does.
		/// </summary>
		public void PerformClick ()
		{
			Click?.Invoke (this, EventArgs.Empty);
		}
	}
}

namespace Android.Widget
{
	public class TextView : Android.Views.View
	{
		string text = "";

		public Color TextColor { get; private set; }

		public event EventHandler<TextChangedEventArgs> TextChanged;

		/// <summary>
		/// Every write raises TextChanged, whether typed or set by code, as Android's setText does.
		/// </summary>
		public string Text {
			get { return text; }
			set {
				text = value ?? "";
				TextChanged?.Invoke (this, new TextChangedEventArgs ());
			}
		}

		public void SetTextColor (Color color)
		{
			TextColor = color;
		}
	}

	public class EditText : TextView
	{
	}

	public class Button : TextView
	{
	}
}

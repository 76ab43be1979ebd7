// Stand-in for the Android host's Activity and its [Activity] attribute: it loads the app's
// layouts and makes their views, as Android does, with no device behind it.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.OS;
using Android.Views;
using Android.Widget;

namespace Android.App
{
	[AttributeUsage (AttributeTargets.Class)]
	public sealed class ActivityAttribute : Attribute
	{
		public string Label { get; set; }

		public bool MainLauncher { get; set; }

		public string Icon { get; set; }
	}

	public class Activity
	{
		static readonly XNamespace android = "http://schemas.android.com/apk/res/android";

		/// <summary>
		/// The views of the current layout, in layout order.
		/// </summary>
		public List<View> Views { get; private set; } = new List<View> ();

		protected virtual void OnCreate (Bundle bundle)
		{
		}

		/// <summary>
		/// Starts the activity for the host, as Android's performCreate does.
		/// </summary>
		public void PerformCreate (Bundle bundle)
		{
			OnCreate (bundle);
		}

		/// <summary>
		/// Loads the layout of that id from the app's Resources/layout folder and makes new views
		/// for it on every call; ids and the layout's name come from the app's Resource class.
		/// </summary>
		public void SetContentView (int layoutResID)
		{
			string name = ResourceFields ("Layout").First (field => (int)field.GetValue (null) == layoutResID).Name;
			var views = new List<View> ();
			foreach (var element in XDocument.Load (Path.Combine (AppContext.BaseDirectory, "Resources", "layout", name + ".axml")).Root.Descendants ()) {
				var view = (View)Activator.CreateInstance (typeof (View).Assembly.GetType ("Android.Widget." + element.Name.LocalName));
				var id = (string)element.Attribute (android + "id");
				if (id != null)
					view.Id = (int)ResourceFields ("Id").First (field => field.Name == id.Substring (id.IndexOf ('/') + 1)).GetValue (null);
				if (view is TextView textView)
					textView.Text = (string)element.Attribute (android + "text");
				views.Add (view);
			}
			Views = views;
		}

		public T FindViewById<T> (int id) where T : View
		{
			return (T)Views.FirstOrDefault (view => view.Id == id);
		}

		System.Reflection.FieldInfo[] ResourceFields (string kind)
		{
			return GetType ().Assembly.GetType (GetType ().Namespace + ".Resource+" + kind).GetFields ();
		}
	}
}

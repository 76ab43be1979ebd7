// Stands in for the phone: it starts the activity marked MainLauncher, prints its screen, and
// takes taps and typing from standard input ("tap ID", "type ID TEXT"), printing the screen again
// after each line.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Widget;
using LordsMobileTroopComp;

var fields = typeof (Resource.Id).GetFields ();
var type = typeof (Resource).Assembly.GetTypes ().First (t => t.GetCustomAttribute<ActivityAttribute> ()?.MainLauncher == true);
var activity = (Activity)Activator.CreateInstance (type);
Console.WriteLine (type.GetCustomAttribute<ActivityAttribute> ().Label);
activity.PerformCreate (null);
PrintScreen ();

string line;
while ((line = Console.ReadLine ()) != null) {
	var words = line.Split (' ', 3);
	var name = words.ElementAtOrDefault (1);
	var field = fields.FirstOrDefault (f => f.Name == name);
	var view = field == null ? null : activity.FindViewById<Android.Views.View> ((int)field.GetValue (null));
	if (view == null) {
		Console.WriteLine ($"no view {name} on the screen");
		continue;
	}
	if (words [0] == "tap")
		view.PerformClick ();
	else if (words [0] == "type")
		((TextView)view).Text = words.ElementAtOrDefault (2);
	PrintScreen ();
}

void PrintScreen ()
{
	Console.WriteLine ();
	foreach (var view in activity.Views)
		Console.WriteLine ($"{fields.First (field => (int)field.GetValue (null) == view.Id).Name} {view.GetType ().Name} {(view as TextView)?.Text}");
}

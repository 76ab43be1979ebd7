/*
 * Turns four troop-type percentages and a total troop count into a count for each type for a
 * rally. OnCreate shows a start button, and StartRallyClick swaps to a form whose Calculate button
 * reads the four percentages into a fresh model. StartCalculationClick then shows the result
 * layout, and UpdateCalculationValues fills it and wires its buttons and fields. Editing the
 * total, any one type's count or picking a preset recalculates the other fields. The model and the
 * updatesPaused flag are shared by all those handlers.
 */
using System;

using Android.App;
using Android.OS;
using Android.Widget;
using Android.Text;
using Android.Graphics;

namespace LordsMobileTroopComp
{
	[Activity (Label = "Lords Mobile Rally Calculator", MainLauncher = true, Icon = "@drawable/icon")]
	public class MainActivity : Activity
	{
		/// <summary>
		/// Starts with the model's default total and is replaced each time Calculate is pressed, so
		/// percentages never carry over from an earlier rally.
		/// </summary>
		TroopCompositionModel troopComposition = new TroopCompositionModel ();
		/// <summary>
		/// Re-entrancy guard: setting Text on an EditText raises its TextChanged handler at once,
		/// so without this flag a handler writing another field would trigger that field's handler,
		/// which would recompute the total and write back in a loop.
		/// </summary>
		bool updatesPaused;

		protected override void OnCreate (Bundle bundle)
		{
			base.OnCreate (bundle);

			// Set our view from the "main" layout resource
			SetContentView (Resource.Layout.Main);

			//Start the calculation
			Button startRallyButton = FindViewById<Button>(Resource.Id.startRallyButton);
			startRallyButton.SetTextColor(Color.White);
			startRallyButton.Click += delegate {StartRallyClick();};
		}

		public void StartRallyClick()//Event handler method for the startRallyButton.Click event
		{
			// SetContentView replaces the whole view tree, so the Calculate button must be looked
			// up and wired again each time this runs.
			SetContentView (Resource.Layout.StartRally);

			Button calculateButton = FindViewById<Button>(Resource.Id.CalculateButton);

			calculateButton.Click += (object sender, EventArgs e) => {
				// A new model resets TroopAmount to its default of 200000. The four percentages
				// are not checked to add up to 100.
				troopComposition = new TroopCompositionModel();

				// Percentages are whole-number values such as 30 for 30 percent; blank or
				// unparseable input becomes 0.
				troopComposition.InfantryPercent = ParseTextToDecimal(FindViewById<EditText>(Resource.Id.InfantryPercent).Text);
				troopComposition.RangePercent = ParseTextToDecimal(FindViewById<EditText>(Resource.Id.RangePercent).Text);
				troopComposition.CavalryPercent = ParseTextToDecimal(FindViewById<EditText>(Resource.Id.CavalryPercent).Text);
				troopComposition.SeigePercent = ParseTextToDecimal(FindViewById<EditText>(Resource.Id.SeigePercent).Text);

				StartCalculationClick();
			};
		}

		private decimal ParseTextToDecimal(string value)
		{
			decimal outputValue;

			// The success result is ignored: on failure TryParse leaves outputValue at 0, so bad
			// text silently becomes zero. Parsing follows the device's current culture.
			decimal.TryParse (value, out outputValue);

			return outputValue;
		}

		void StartCalculationClick()//Event handler method for the CalculateButton.Click event
		{
			//Change the visible layout to the calculation view
			SetContentView (Resource.Layout.CalculateView);

			// Must follow SetContentView, because the lookups in UpdateCalculationValues search
			// the newly shown layout.
			UpdateCalculationValues ();
		}

		/// <summary>
		/// Works the total back from one type's count. For example, 50000 at 25 percent gives 50000
		/// / 0.25 = 200000, and 10001 at 30 percent gives 33336.67, truncated to 33336. A zero
		/// percent is handled separately because dividing a decimal by zero throws.
		/// </summary>
		void FindTroopTotal(decimal amount, decimal percent)
		{
			if (percent == 0) 
			{
				troopComposition.TroopAmount = 0;
			} else
			{
				troopComposition.TroopAmount = Math.Truncate(amount / (percent / 100));
			}
		}

		void UpdateCalculationValues()
		{
			//Start the new rally
			Button newRallyButton = FindViewById<Button> (Resource.Id.NewRallyButton);

			//Change the total troop amount via the reset troop amount buttons
			Button reset200 = FindViewById<Button>(Resource.Id.troops200);
			Button reset300 = FindViewById<Button>(Resource.Id.troops300);
			Button reset375 = FindViewById<Button> (Resource.Id.troops375);
			TextView totalTroops = FindViewById<EditText> (Resource.Id.TotalTroopsAmount);
			TextView infantryAmount = FindViewById<EditText>(Resource.Id.InfantryAmount);
			TextView rangeAmount = FindViewById<EditText>(Resource.Id.RangeAmount);
			TextView cavalryAmount = FindViewById<EditText>(Resource.Id.CavalryAmount);
			TextView seigeAmount = FindViewById<EditText>(Resource.Id.SeigeAmount);

			// Each count is total times percent over 100, cut toward zero: 200000 at 33.3 gives
			// 66600. Because each is truncated, the four counts can add up to less than the total.
			infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
			rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
			cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
			seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();
			// These writes happen before any TextChanged handler is attached below, so filling the
			// fields here does not set off recalculation.
			totalTroops.Text = Math.Truncate (troopComposition.TroopAmount).ToString ();

			// Goes back to the input form; a later Calculate shows a new result layout and wires
			// its views again.
			newRallyButton.Click += (object sender, EventArgs args) => { StartRallyClick ();};

			//200000
			reset200.Click += (object sender, EventArgs args) => {
				// The flag is set while the fields are rewritten, so the TextChanged handlers on
				// the total and the four counts ignore these programmatic writes.
				if (!updatesPaused) 
				{
					updatesPaused = true;
					troopComposition.TroopAmount = 200000;

					totalTroops.Text = Math.Truncate (troopComposition.TroopAmount).ToString ();
					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}	
			};

			//300000
			reset300.Click += (object sender, EventArgs args) => {
				if (!updatesPaused) 
				{
					updatesPaused = true;
					troopComposition.TroopAmount = 300000;

					totalTroops.Text = Math.Truncate (troopComposition.TroopAmount).ToString ();
					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}
			};

			//375000
			reset375.Click += (object sender, EventArgs args) => {
				if (!updatesPaused) 
				{
					updatesPaused = true;
					troopComposition.TroopAmount = 375000;

					totalTroops.Text = Math.Truncate (troopComposition.TroopAmount).ToString ();
					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}
			};

			//Events for changing the total troop amount
			totalTroops.TextChanged += (object sender, TextChangedEventArgs args) => 
			{
				if (!updatesPaused) 
				{
					updatesPaused = true;
					// Blank or invalid text makes the total 0, which zeroes every type count.
					troopComposition.TroopAmount = ParseTextToDecimal (totalTroops.Text);

					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}	
			};

			//Events for modifying the composition amounts
			infantryAmount.TextChanged += (object sender, TextChangedEventArgs args) =>
			{
				if (!updatesPaused)
				{
					updatesPaused = true;
					// The total is rebuilt from the edited infantry count. Only the other three
					// counts are rewritten, so the field being typed in keeps the user's text.
					FindTroopTotal (ParseTextToDecimal (infantryAmount.Text), troopComposition.InfantryPercent);

					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}
			};
			// Same pattern as infantry: rebuild the total from the ranged count, then rewrite the
			// other three counts.
			rangeAmount.TextChanged += (object sender, TextChangedEventArgs args) =>
			{
				if (!updatesPaused)
				{
					updatesPaused = true;
					FindTroopTotal (ParseTextToDecimal (rangeAmount.Text), troopComposition.RangePercent);

					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}
			};
			// Same pattern for cavalry, rewriting ranged, infantry and siege.
			cavalryAmount.TextChanged += (object sender, TextChangedEventArgs args) =>
			{
				if (!updatesPaused)
				{
					updatesPaused = true;
					FindTroopTotal (ParseTextToDecimal (cavalryAmount.Text), troopComposition.CavalryPercent);

					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString ();
					seigeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.SeigePercent / 100)).ToString ();

					updatesPaused = false;
				}
			};
			// Same pattern for siege, rewriting the other three counts.
			seigeAmount.TextChanged += (object sender, TextChangedEventArgs args) =>
			{
				if (!updatesPaused)
				{
					updatesPaused = true;
					FindTroopTotal (ParseTextToDecimal (seigeAmount.Text), troopComposition.SeigePercent);

					rangeAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.RangePercent / 100)).ToString ();
					cavalryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.CavalryPercent / 100)).ToString () ;
					infantryAmount.Text = Math.Truncate (troopComposition.TroopAmount * (troopComposition.InfantryPercent / 100)).ToString () ;

					updatesPaused = false;
				}
			};
		}
	}

	/// <summary>
	/// Plain holder for one rally: four whole-number percentages, each divided by 100 where used,
	/// and the total troop count.
	/// </summary>
	class TroopCompositionModel
	{
		public decimal InfantryPercent { get; set; }

		public decimal RangePercent { get; set; }

		public decimal CavalryPercent { get; set; }

		public decimal SeigePercent { get; set; }

		public decimal TroopAmount { get; set; }

		public TroopCompositionModel() 
		{
			// Default total that the result screen shows until the user edits it or picks a
			// preset.
			TroopAmount = 200000;
		}
	}
}

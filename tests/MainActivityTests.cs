/*
 * Tests drive MainActivity through the stub host: each test creates the activity, taps buttons and
 * writes box text, then reads the count boxes back. Clicking start swaps the screen for the share
 * form, and calculate fills the total and per-type counts from the shares. Writing any text raises
 * TextChanged, so typed totals and counts set off a new split at once.
 */
using System.Linq;
using Android.Graphics;
using Android.Widget;
using LordsMobileTroopComp;
using Xunit;

public class MainActivityTests
{
	static readonly int[] countIds = { Resource.Id.TotalTroopsAmount, Resource.Id.InfantryAmount, Resource.Id.RangeAmount, Resource.Id.CavalryAmount, Resource.Id.SeigeAmount };
	static readonly int[] shareIds = { Resource.Id.InfantryPercent, Resource.Id.RangePercent, Resource.Id.CavalryPercent, Resource.Id.SeigePercent };
	/// <summary>
	/// xUnit builds a new class instance for each test, so every test starts from a freshly created
	/// activity.
	/// </summary>
	readonly MainActivity activity = new MainActivity ();

	public MainActivityTests ()
	{
		activity.PerformCreate (null);
	}

	TextView View (int id)
	{
		return activity.FindViewById<TextView> (id);
	}

	/// <summary>
	/// Shares go in shareIds order (infantry, range, cavalry, seige), so at least four strings must
	/// be passed.
	/// </summary>
	void Calculate (params string[] shares)
	{
		for (int i = 0; i < shareIds.Length; i++)
			View (shareIds [i]).Text = shares [i];
		View (Resource.Id.CalculateButton).PerformClick ();
	}

	void StartAndCalculate (params string[] shares)
	{
		// Start loads a new layout with new views, so every lookup made after it finds the share
		// form's boxes.
		View (Resource.Id.startRallyButton).PerformClick ();
		Calculate (shares);
	}

	void AssertCounts (params string[] expected)
	{
		// Compares in countIds order: total first, then infantry, range, cavalry and seige.
		Assert.Equal (expected, countIds.Select (id => View (id).Text));
	}

	[Fact]
	public void Launch_ShowsTheStartButtonInWhite ()
	{
		var start = Assert.IsType<Button> (Assert.Single (activity.Views));
		Assert.Equal (Resource.Id.startRallyButton, start.Id);
		Assert.Equal (Color.White, start.TextColor);
	}

	[Fact]
	public void StartRally_ShowsTheFourShareBoxesAndCalculate ()
	{
		View (Resource.Id.startRallyButton).PerformClick ();

		Assert.Equal (shareIds.Append (Resource.Id.CalculateButton), activity.Views.Select (view => view.Id));
		Assert.All (shareIds, id => Assert.IsType<EditText> (View (id)));
	}

	[Fact]
	public void Calculate_SplitsTheStartingTotalByTheShares ()
	{
		StartAndCalculate ("40", "30", "20", "10");

		// 40% of the starting 200000 gives 80000, 30% gives 60000, and so on.
		AssertCounts ("200000", "80000", "60000", "40000", "20000");
	}

	[Fact]
	public void Calculate_CountsABlankOrNonNumberShareAsZero ()
	{
		StartAndCalculate ("abc", "", "50", "50");

		AssertCounts ("200000", "0", "0", "100000", "100000");
	}

	[Fact]
	public void Presets_SetTheTotalAndSplitItAgain ()
	{
		StartAndCalculate ("40", "30", "20", "10");

		View (Resource.Id.troops375).PerformClick ();
		// 30% of 375000 is 112500, which has no rounding.
		AssertCounts ("375000", "150000", "112500", "75000", "37500");
		View (Resource.Id.troops300).PerformClick ();
		AssertCounts ("300000", "120000", "90000", "60000", "30000");
		View (Resource.Id.troops200).PerformClick ();
		AssertCounts ("200000", "80000", "60000", "40000", "20000");
	}

	[Fact]
	public void TypingATotal_SplitsItAgain ()
	{
		StartAndCalculate ("40", "30", "20", "10");

		View (Resource.Id.TotalTroopsAmount).Text = "100000";

		AssertCounts ("100000", "40000", "30000", "20000", "10000");
	}

	[Theory]
	[InlineData (1, "40000")]
	[InlineData (2, "30000")]
	[InlineData (3, "20000")]
	[InlineData (4, "10000")]
	public void TypingATypeCount_SetsTheTotalFromItsShareAndRewritesTheOtherCounts (int typed, string count)
	{
		StartAndCalculate ("40", "30", "20", "10");

		// Index 0 is the total, so typed covers only the four type counts; infantry's 40000 at 40%
		// means a total of 100000.
		View (countIds [typed]).Text = count;

		// The total box keeps its text; the other counts come from the new total of 100000.
		AssertCounts ("200000", "40000", "30000", "20000", "10000");
	}

	[Fact]
	public void TypingATypeCount_WithAZeroShare_DropsTheCountsToZero ()
	{
		StartAndCalculate ("50", "30", "20", "0");

		View (Resource.Id.SeigeAmount).Text = "5000";

		AssertCounts ("200000", "0", "0", "0", "5000");
	}

	[Fact]
	public void NewRally_ShowsEmptySharesAndStartsAgainFrom200000 ()
	{
		StartAndCalculate ("40", "30", "20", "10");
		View (Resource.Id.troops300).PerformClick ();

		View (Resource.Id.NewRallyButton).PerformClick ();

		Assert.All (shareIds, id => Assert.Equal ("", View (id).Text));
		// Calculate works without tapping start again, and the total is 200000 even though 300000
		// was picked before.
		Calculate ("50", "50", "0", "0");
		AssertCounts ("200000", "100000", "100000", "0", "0");
	}
}

// Resource ids of the app's layouts and views, in aapt's numbering.
namespace LordsMobileTroopComp
{
	public partial class Resource
	{
		public partial class Layout
		{
			public const int CalculateView = 0x7f020000;
			public const int Main = 0x7f020001;
			public const int StartRally = 0x7f020002;
		}

		public partial class Id
		{
			public const int TotalTroopsAmount = 0x7f030000;
			public const int InfantryAmount = 0x7f030001;
			public const int RangeAmount = 0x7f030002;
			public const int CavalryAmount = 0x7f030003;
			public const int SeigeAmount = 0x7f030004;
			public const int troops200 = 0x7f030005;
			public const int troops300 = 0x7f030006;
			public const int troops375 = 0x7f030007;
			public const int NewRallyButton = 0x7f030008;
			public const int startRallyButton = 0x7f030009;
			public const int InfantryPercent = 0x7f03000a;
			public const int RangePercent = 0x7f03000b;
			public const int CavalryPercent = 0x7f03000c;
			public const int SeigePercent = 0x7f03000d;
			public const int CalculateButton = 0x7f03000e;
		}
	}
}

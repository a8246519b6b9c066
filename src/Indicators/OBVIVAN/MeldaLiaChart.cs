/*
 * Overlays two bands inside each primary bar's range, placed at RangePercent1 and RangePercent2 of
 * the range in from the high and the low. On each primary bar, OnBarUpdate computes the four
 * levels into shared fields and writes them to the plots. It then repaints one shaded region per
 * band over the whole history and redraws lines and tick-count labels at the latest bar. Colors,
 * widths and the secondary volume bar size are read from properties in Configure.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Xml.Serialization;
using NinjaTrader.Cbi;
using NinjaTrader.Gui;
using NinjaTrader.Gui.SuperDom;
using NinjaTrader.Gui.Tools;
using NinjaTrader.Data;
using NinjaTrader.NinjaScript;
using NinjaTrader.Core.FloatingPoint;
using NinjaTrader.NinjaScript.DrawingTools;

#region Notes
//U0.0 0.25/0.5 replaced by 0.1/0.18
#endregion

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN {
	public class MeldaLiaChart : Indicator {

		private CCI		SCCI;

		private bool	bEnergyHit	= false;

		#region Calculated values
		/// <summary>
		/// Per-bar values shared between the level math and the tick labels, recomputed on every
		/// primary bar.
		/// </summary>
		private double dDiff1;
		private double dDiff2;
		private double dUBT;
		private double dUBL;
		private double dLBL;
		private double dLBT;
		#endregion




		protected override void OnStateChange() {
			if (State == State.SetDefaults)
			{
				Description				= @"Enter the description for your new custom Indicator here.";
				Name					= "MeldaLiaChart";
				Calculate				= Calculate.OnBarClose;
				IsOverlay				= true;
				DisplayInDataBox		= true;
				DrawOnPricePanel		= true;
				DrawHorizontalGridLines	= true;
				DrawVerticalGridLines	= true;
				PaintPriceMarkers		= true;
				ScaleJustification		= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				IsSuspendedWhileInactive = true;

				AddPlot(new Stroke(Brushes.Green,2), PlotStyle.Square, "UBT");
				AddPlot(new Stroke(Brushes.Green,2), PlotStyle.Square, "UBL");
				AddPlot(new Stroke(Brushes.Orange,2), PlotStyle.Square, "LBT");
				AddPlot(new Stroke(Brushes.Orange,2), PlotStyle.Square, "LBL");

				ArePlotsConfigurable = false;

				string sVendorLicense		= "ABC123SingleIndicator";
				string sVendorName			= "ABC123Trader";
				string sEmailAddress		= "register@vendor.example";
				string sVendorWebSite		= "https://vendor.example";
				VendorLicense(sVendorName, sVendorLicense, sVendorWebSite, sEmailAddress, null);
			}
			else if (State == State.Configure) {
 				Name = "";
				// Plot brushes and widths come from the user settings here, since
				// ArePlotsConfigurable is false.
				Plots[0].Brush 				= pUpperBandColor;
				Plots[1].Brush 				= pUpperBandColor;
				Plots[2].Brush 				= pLowerBandColor;
				Plots[3].Brush 				= pLowerBandColor;
				Plots[0].Width 				= nLineThickness;
				Plots[1].Width 				= nLineThickness;
				Plots[2].Width 				= nLineThickness;
				Plots[3].Width 				= nLineThickness;
				// Adds a secondary series of volume bars; nVolume is read only here.
				AddDataSeries(Data.BarsPeriodType.Volume, nVolume);
			}
			else if (State == State.DataLoaded) {
				SCCI						= CCI(14);

			}
        }


		protected override void OnBarUpdate() {
			if (BarsInProgress == 1 && CurrentBar < 2)
				return;
			
			if (BarsInProgress == 0) {
				if (CurrentBar < 2)
					return;
				// Offsets are fractions of the bar range: High 110 and Low 100 with 0.1 and 0.18
				// give dDiff1 1 and dDiff2 1.8, so UBT 109, UBL 108.2, LBL 101 and LBT 101.8.
				dDiff1		= (High[0] - Low[0]) * nRangePercent1;
				dDiff2		= (High[0] - Low[0]) * nRangePercent2;
				dUBT		= High[0] - dDiff1;
				dUBL		= High[0] - dDiff2;
				// LBL takes dDiff1 and LBT takes dDiff2, so UBT and LBL are the edges nearest the
				// high and the low.
				dLBL		= Low[0] + dDiff1;
				dLBT		= Low[0] + dDiff2;

				// With the example levels this is (101 + 109) / 2 = 105; because both outer edges
				// use dDiff1, it always equals the bar midpoint (High + Low) / 2.
				double dCenterLine	= (dLBL + dUBT) / 2;
				// Distance from the center to UBT, in whole ticks: 4 points at a 0.25 tick is 16.
				double dDiff		= Math.Round((dUBT - dCenterLine) / TickSize, MidpointRounding.AwayFromZero);

				UBT[0]		= dUBT;
				UBL[0]		= dUBL;
				LBL[0]		= dLBL;
				LBT[0]		= dLBT;
				// The fixed tags make each call replace the previous region, which spans from the
				// first bar (CurrentBar bars ago) to now between the two plot series, so one
				// object per band shades the whole history.
				Draw.Region(this,	"UB",	0,	CurrentBar,	UBT,	UBL,	pUpperBandColor,	pUpperBandColor,	nZoneOpacity, 0);
				Draw.Region(this,	"LB",	0,	CurrentBar,	LBL,	LBT,	pLowerBandColor,	pLowerBandColor,	nZoneOpacity, 0);

				// Lines and labels also use fixed tags, so only the latest bar's levels stay
				// drawn, each running from the current bar to 5 bars ahead.
				Draw.Line(this, "l1", 0, UBT[0], -5, UBT[0], pUpperBandColor);
				Draw.Line(this, "l2", 0, LBL[0], -5, LBL[0], pUpperBandColor);
				Draw.Line(this, "l3", 0, dCenterLine, -5, dCenterLine, pUpperBandColor);
				// The label sits 6 bars to the right, just past the line ends.
				Draw.Text(this, "tics", dDiff.ToString(), -6, dCenterLine);
				// Mean band offset in ticks: (1 + 1.8) / 2 = 1.4 points, which is 5.6 ticks at a
				// 0.25 tick before rounding to 6.
				Draw.Text(this, "tics1", Math.Round((dDiff1 + dDiff2) / 2 / TickSize, MidpointRounding.AwayFromZero).ToString(), -6, UBT[0]);
			}
		}


        #region Properties

		#region OC Swing Energy Zone
		/// <summary>
		/// The Values order follows AddPlot: UBT 0, UBL 1, LBT 2, LBL 3.
		/// </summary>
		[Browsable(false)]
		[XmlIgnore]
        public Series<double> UBT
        {
            get { return Values[0]; }
        }

		[XmlIgnore]
		[Browsable(false)]
		public Series<double> UBL
        {
            get { return Values[1]; }
        }

		[XmlIgnore]
		[Browsable(false)]
		public Series<double> LBT
        {
            get { return Values[2]; }
        }

		[XmlIgnore]
		[Browsable(false)]
		public Series<double> LBL
        {
            get { return Values[3]; }
        }

		private Brush pUpperBandColor	= Brushes.Green;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Upper Band Color", GroupName = "Energy", Order = 2)]
		public Brush UpperBandColor
		{
			get { return pUpperBandColor; }
			set { pUpperBandColor = value; }
		}

		/// <summary>
		/// String form of UpperBandColor for XML persistence, since the Brush property is
		/// XmlIgnore.
		/// </summary>
		[Browsable(false)]
		public string pRegularColorSerialize
		{
			get { return Serialize.BrushToString(pUpperBandColor); }
			set { pUpperBandColor = Serialize.StringToBrush(value); }
		}

		private Brush pLowerBandColor	= Brushes.Red;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Lower Band Color", GroupName = "Energy", Order = 3)]
		public Brush LowerBandColor
		{
			get { return pLowerBandColor; }
			set { pLowerBandColor = value; }
		}

		/// <summary>
		/// String form of LowerBandColor for XML persistence.
		/// </summary>
		[Browsable(false)]
		public string pLowerBandColorSerialize
		{
			get { return Serialize.BrushToString(pLowerBandColor); }
			set { pLowerBandColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Applied to all four plot widths in Configure; clamped to at least 1.
		/// </summary>
		private int nLineThickness	= 2;
		[Display(Name = "Line Thickness", Order = 5, GroupName = "Zone")]
		public int LineThickness
		{
			get { return nLineThickness; }
			set { nLineThickness = Math.Max(1, value); }
		}

		/// <summary>
		/// Bar size of the secondary volume series; clamped to at least 1.
		/// </summary>
		private int nVolume		= 5000;
		[Display(Name = "Volume", Order = 5, GroupName = "Volume")]
		public int Volume
		{
			get { return nVolume; }
			set { nVolume = Math.Max(1, value); }
		}

		/// <summary>
		/// Opacity for both Draw.Region fills; clamped to at least 1.
		/// </summary>
		private int nZoneOpacity	= 30;
		[Display(Name = "Zone Opacity", Order = 5, GroupName = "Zone")]
		public int ZoneOpacity
		{
			get { return nZoneOpacity; }
			set { nZoneOpacity = Math.Max(1, value); }
		}


		/// <summary>
		/// Taken as a fraction of the bar range and not as a percentage: 0.1 puts UBT a tenth of
		/// the range below the high. Clamped to at least 0.01.
		/// </summary>
		private double nRangePercent1	= 0.1;
		[Display(Name = "Range Percent", Order = 5, GroupName = "Zone")]
		public double RangePercent1
		{
			get { return nRangePercent1; }
			set { nRangePercent1 = Math.Max(0.01, value); }
		}

		/// <summary>
		/// Fraction for the inner edges UBL and LBT; nothing keeps it above RangePercent1, so the
		/// two edges of a band can swap order.
		/// </summary>
		private double nRangePercent2	= 0.18;
		[Display(Name = "Range Percent 2", Order = 5, GroupName = "Zone")]
		public double RangePercent2
		{
			get { return nRangePercent2; }
			set { nRangePercent2 = Math.Max(0.01, value); }
		}
		#endregion

        #endregion
    }
}

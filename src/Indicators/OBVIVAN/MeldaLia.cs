/*
 * Plots a 14-period CCI of the chart series as two bar plots and marks momentum changes on the
 * price panel. On each primary bar, readings beyond plus or minus 100 go to Strong, colored by
 * whether they extend the prior bar's reading, while Weak is pinned to the 100 boundary or follows
 * CCI inside it. bEnergyHit links the two regimes: an extending extreme bar sets it, and a later
 * in-range bar clears it when it draws a reversal zone. Separately, a 1-minute series added in
 * Configure feeds a MACD whose signal-line crosses draw arrows, short lines and optional sounds
 * once the primary series has reached its second bar.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Animation;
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
//U0.0 suspended while inactive
#endregion

namespace NinjaTrader.NinjaScript.Indicators.OBVIVAN {
	public class MeldaLia : Indicator {

		/// <summary>
		/// CCI(14) on the primary series, created in DataLoaded; its sign and the 100 and -100
		/// thresholds choose the branch taken in OnBarUpdate.
		/// </summary>
		private CCI		SCCI;

		#region Swing level
		/// <summary>
		/// Set when an extreme bar extends the previous Strong value and cleared only when a
		/// reversal rectangle is drawn, so each time it is set it yields at most one reversal
		/// rectangle.
		/// </summary>
		private bool	bEnergyHit	= false;
		#endregion


		#region Transition recognition via MACD cross
		/// <summary>
		/// MACD(12, 26, 9) over the 1-minute closes; it is read only while BarsInProgress is 1.
		/// </summary>
		private MACD	sMacd;
		/// <summary>
		/// bTriggerUp and bTriggerDown remember the last cross direction, so a repeated cross in
		/// the same direction draws nothing until the opposite cross has fired.
		/// </summary>
		private bool	bTriggerUp			= false;
		private bool	bTriggerDown		= false;
		/// <summary>
		/// Stays false until the primary series reaches CurrentBar 1, which keeps the 1-minute
		/// branch from drawing before then.
		/// </summary>
		private bool	bActivated			= false;
		#endregion

		private bool				bZoneOfInterest;
		private bool				bDisplayTransition;
		private bool				bPlayTransitionSound;
		/// <summary>
		/// Dash style passed to both transition lines; set through TransitionLineStlye.
		/// </summary>
		private DashStyleHelper		eTransitionLineStlye;
		
		protected override void OnStateChange() {
			if (State == State.SetDefaults) {
				Description				= @"Enter the description for your new custom Indicator here.";
				Name					= "MeldaLia";
				Calculate				= Calculate.OnBarClose;
				IsOverlay				= false;
				DisplayInDataBox		= true;
				DrawOnPricePanel		= true;
				DrawHorizontalGridLines	= true;
				DrawVerticalGridLines	= true;
				PaintPriceMarkers		= true;
				ScaleJustification		= NinjaTrader.Gui.Chart.ScaleJustification.Right;
				IsSuspendedWhileInactive = true;

				// The plot order fixes the indexes: Strong is Values[0] and Weak is Values[1],
				// which is what the Strong and Weak properties below return.
				AddPlot(new Stroke(Brushes.Green,2), PlotStyle.Bar, "Strong");
				AddPlot(new Stroke(Brushes.Orange,2), PlotStyle.Bar, "Weak");

				ArePlotsConfigurable = false;

				string sVendorLicense		= "ABC123SingleIndicator";
				string sVendorName			= "ABC123Trader";
				string sEmailAddress		= "register@vendor.example";
				string sVendorWebSite		= "https://vendor.example";
				// Registers the vendor license with the platform while defaults are set.
				VendorLicense(sVendorName, sVendorLicense, sVendorWebSite, sEmailAddress, null);
			}
			else if (State == State.Configure) {
				// The Weak plot takes the user's RegularColor, while Strong is colored bar by bar
				// through PlotBrushes.
				Plots[1].Brush				= RegularColor;
				// Adds a secondary 1-minute series, BarsInProgress 1, whose closes feed the MACD.
				AddDataSeries(Data.BarsPeriodType.Minute, 1);
			}
			else if (State == State.DataLoaded) {
				SCCI						= CCI(14);
				// Closes[1] exists only after Configure has added the series, so the MACD is built
				// here and not earlier.
				sMacd						= MACD(Closes[1], 12, 26, 9);
			}
		}

		protected override void OnBarUpdate() {
			if (BarsInProgress == 0 && IsFirstTickOfBar) {
				// Strong[1] is read below, so the first two bars are skipped; CurrentBar 1 also
				// arms the MACD branch.
				if (CurrentBar < 2) {
					if (CurrentBar == 1) {
						bActivated			= true;		// start the MACD swing trigger
					}
					return;
				}

				// Above +100, Weak is pinned at 100 and Strong carries the full reading, so a CCI
				// of 150 shows a Weak bar at 100 and a Strong bar at 150.
				if (SCCI[0] > 100) {
					Weak[0]					= 100;
					Strong[0]				= SCCI[0];
					
					// A reading equal to or higher than the last bar's counts as still building
					// and sets bEnergyHit; a lower one, such as 150 after 170, is painted as
					// weakening.
					if (Strong[0] >= Strong[1]) {
						PlotBrushes[0][0]	= pHighEnergyColor;
						bEnergyHit			= true;
					}
					else {
						PlotBrushes[0][0]	= pWeakeningColor;
						
						DrawOnPricePanel	= true;
						if (bZoneOfInterest) {
							// The rectangle spans the previous and current bar times and runs from
							// 25% to 40% of the range below the high, so High 100 and Low 90 give
							// 97.5 down to 96; DrawOnPricePanel is raised only around the draw so
							// the rectangle lands on the price chart and not on the indicator
							// panel.
							Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], High[0] - (High[0] - Low[0]) * 0.25, Time[0], High[0] - (High[0] - Low[0]) * 0.4, pZoneWeakeningColor, pZoneWeakeningColor, nZoneOpacity);
						}
						DrawOnPricePanel	= false;
					}
				}
				else if (SCCI[0] > 0) {
					// Between 0 and 100, CCI goes to Weak alone, and a pending bEnergyHit turns
					// into a reversal rectangle in the upper band of the bar, which clears the
					// flag.
					Weak[0]					= SCCI[0];
					if (SCCI[0] > 0 && bZoneOfInterest && bEnergyHit) {
						DrawOnPricePanel	= true;
						Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], High[0] - (High[0] - Low[0]) * 0.25, Time[0], High[0] - (High[0] - Low[0]) * 0.4, pZoneReversalColor, pZoneReversalColor, nZoneOpacity);
						bEnergyHit			= false;
						DrawOnPricePanel	= false;
					}
					if (SCCI[0] < 0 && bZoneOfInterest && bEnergyHit) {
						DrawOnPricePanel	= true;
						Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], (High[0] - Low[0]) * 0.25 + Low[0], Time[0], Low[0] + (High[0] - Low[0]) * 0.4, pZoneReversalColor, pZoneReversalColor, nZoneOpacity);
						bEnergyHit			= false;
						DrawOnPricePanel	= false;
					}
				}

				// A separate chain handles the negative side, so a bar enters at most one branch
				// of each chain; below -100, Weak is pinned at -100 and Strong takes the reading.
				if (SCCI[0] < -100) {
					Weak[0]					= -100;
					Strong[0]				= SCCI[0];
					
					// On this side a stronger reading is a lower one, so Strong at or below last
					// bar's value, such as -160 after -140, counts as building.
					if (Strong[0] <= Strong[1]) {
						PlotBrushes[0][0]	= pHighEnergyColor;
						bEnergyHit			= true;
					}
					else {
						PlotBrushes[0][0]	= pWeakeningColor;
						
						DrawOnPricePanel	= true;
						if (bZoneOfInterest) {
							// The lower-band rectangle runs from 25% to 40% of the range above the
							// low, so High 100 and Low 90 give 92.5 up to 94.
							Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], (High[0] - Low[0]) * 0.25 + Low[0], Time[0], Low[0] + (High[0] - Low[0]) * 0.4, pZoneWeakeningColor, pZoneWeakeningColor, nZoneOpacity);
						}
						DrawOnPricePanel	= false;
					}
				}
				else if (SCCI[0] < 0) {
					// Between -100 and 0, only Weak follows CCI, and a pending bEnergyHit is drawn
					// as a reversal rectangle in the lower band of the bar.
					Weak[0]					= SCCI[0];

					if (SCCI[0] > 0 && bZoneOfInterest && bEnergyHit) {
						DrawOnPricePanel	= true;
						Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], High[0] - (High[0] - Low[0]) * 0.25, Time[0], High[0] - (High[0] - Low[0]) * 0.4, pZoneReversalColor, pZoneReversalColor, nZoneOpacity);
						bEnergyHit			= false;
						DrawOnPricePanel	= false;
					}
					if (SCCI[0] < 0 && bZoneOfInterest && bEnergyHit) {
						DrawOnPricePanel	= true;
						Draw.Rectangle(this, "Trig" + CurrentBar.ToString(), false, Time[1], (High[0] - Low[0]) * 0.25 + Low[0], Time[0], Low[0] + (High[0] - Low[0]) * 0.4, pZoneReversalColor, pZoneReversalColor, nZoneOpacity);
						bEnergyHit			= false;
						DrawOnPricePanel	= false;
					}
				}
			}

			// Runs on each 1-minute bar; Low, High, Close and CurrentBar here refer to that
			// series, so arrows and lines sit at 1-minute prices and carry 1-minute bar numbers in
			// their tags.
			if (BarsInProgress == 1 && bActivated) {
				#region Check MACD for cross
				DrawOnPricePanel = true;
				// An up cross needs MACD above its signal now and below it one minute earlier;
				// equal values on either bar do not count.
				if (sMacd[0] > sMacd.Avg[0] && sMacd[1] < sMacd.Avg[1] && !bTriggerUp && bDisplayTransition) {
					Draw.ArrowUp(this, "aUp" + CurrentBar.ToString(), false, 0, Low[0], pTransitionUpColor);
					bTriggerUp					= true;
					bTriggerDown				= false;
					// A horizontal line at the close, running from this bar to 5 bars ahead
					// through the negative barsAgo.
					Draw.Line(this, "aUp2" + CurrentBar.ToString(), false, 0, Close[0], -5, Close[0], pTransitionUpColor, eTransitionLineStlye, nTransitionLineThickness);
					if (bPlayTransitionSound) {
						// Plays the file chosen in sTransitionSound.
						PlaySound(sTransitionSound);
					}
				}
				// Mirrors the up cross and clears bTriggerUp, so the next up cross can draw again.
				if (sMacd[0] < sMacd.Avg[0] && sMacd[1] > sMacd.Avg[1] && !bTriggerDown && bDisplayTransition) {
					Draw.ArrowDown(this, "aUp" + CurrentBar.ToString(), false, 0, High[0], pTransitionDownColor);
					bTriggerUp					= false;
					bTriggerDown				= true;
					Draw.Line(this, "aUp2" + CurrentBar.ToString(), false, 0, Close[0], -5, Close[0], pTransitionDownColor, eTransitionLineStlye, nTransitionLineThickness);
					if (bPlayTransitionSound) {
						PlaySound(sTransitionSound);
					}
				}
				DrawOnPricePanel = false;
				#endregion

			}
		}

		#region Prorerties

		#region CCI Swing Energy Level
		[Browsable(false)]
		[XmlIgnore]
		public Series<double> Weak
		{
			get { return Values[1]; }
		}

		[Browsable(false)]
		[XmlIgnore]
		public Series<double> Strong
		{
			get { return Values[0]; }
		}

		/// <summary>
		/// Default brush for the Weak plot, applied in Configure.
		/// </summary>
		private Brush pRegularColor		= Brushes.Orange;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Reglular Color", GroupName = "Energy", Order = 2)]
		public Brush RegularColor
		{
			get { return pRegularColor; }
			set { pRegularColor = value; }
		}

		/// <summary>
		/// The Brush property is XmlIgnore, so this string form carries RegularColor through XML
		/// serialization; the other Serialize properties do the same for their brushes.
		/// </summary>
		[Browsable(false)]
		public string pRegularColorSerialize
		{
			get { return Serialize.BrushToString(pRegularColor); }
			set { pRegularColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Strong bar color for extreme readings that extend the previous bar; also set as the
		/// default for the transition up color.
		/// </summary>
		private Brush pHighEnergyColor	= Brushes.Green;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "High Energy Color", GroupName = "Energy", Order = 3)]
		public Brush HighEnergyColor
		{
			get { return pHighEnergyColor; }
			set { pHighEnergyColor = value; }
		}

		[Browsable(false)]
		public string pHighEnergyColorSerialize
		{
			get { return Serialize.BrushToString(pHighEnergyColor); }
			set { pHighEnergyColor = Serialize.StringToBrush(value); }
		}


		/// <summary>
		/// Strong bar color when an extreme reading falls back toward zero.
		/// </summary>
		private Brush pWeakeningColor	= Brushes.Pink;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Weakening Color", GroupName = "Energy", Order = 4)]
		public Brush WeakeningColor
		{
			get { return pWeakeningColor; }
			set { pWeakeningColor = value; }
		}

		[Browsable(false)]
		public string pWeakeningColorSerialize
		{
			get { return Serialize.BrushToString(pWeakeningColor); }
			set { pWeakeningColor = Serialize.StringToBrush(value); }
		}
		#endregion

		#region Zone of Interest
		/// <summary>
		/// Gates all rectangle drawing, both weakening and reversal; while it is off, bEnergyHit is
		/// never cleared.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Zone of Interest", GroupName = "Zone", Order = 2)]
		public bool ZoneOfInterest
		{
			get { return bZoneOfInterest; }
			set { bZoneOfInterest = value; }
		}

		private Brush pZoneWeakeningColor	= Brushes.Violet;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Zone Weakening Color", GroupName = "Zone", Order = 3)]
		public Brush ZoneWeakeningColor
		{
			get { return pZoneWeakeningColor; }
			set { pZoneWeakeningColor = value; }
		}

		[Browsable(false)]
		public string pZoneWeakeningColorSerialize
		{
			get { return Serialize.BrushToString(pZoneWeakeningColor); }
			set { pZoneWeakeningColor = Serialize.StringToBrush(value); }
		}

		private Brush pZoneReversalColor	= Brushes.Orange;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "Zone Reversal Color", GroupName = "Zone", Order = 4)]
		public Brush ZoneReversalColor
		{
			get { return pZoneReversalColor; }
			set { pZoneReversalColor = value; }
		}

		[Browsable(false)]
		public string pZoneReversalColorSerialize
		{
			get { return Serialize.BrushToString(pZoneReversalColor); }
			set { pZoneReversalColor = Serialize.StringToBrush(value); }
		}

		/// <summary>
		/// Opacity passed to every Draw.Rectangle call, clamped to at least 1.
		/// </summary>
		private int nZoneOpacity	= 10;
		[Display(Name = "Zone Opacity", Order = 5, GroupName = "Zone")]
		public int ZoneOpacity
		{
			get { return nZoneOpacity; }
			set { nZoneOpacity = Math.Max(1, value); }
		}
		#endregion

		#region Transition
		/// <summary>
		/// Gates the MACD arrows, lines and sounds; while it is off, the trigger flags also stay
		/// unchanged.
		/// </summary>
		[Display(ResourceType = typeof(Custom.Resource), Name = "Display Transition", GroupName = "Transition", Order = 0)]
		public bool DisplayTransition
		{
			get { return bDisplayTransition; }
			set { bDisplayTransition = value; }
		}

		[Display(ResourceType = typeof(Custom.Resource), Name = "Play Sound", GroupName = "Transition", Order = 1)]
		public bool PlayTransitionSound
		{
			get { return bPlayTransitionSound; }
			set { bPlayTransitionSound = value; }
		}

		private Brush pTransitionUpColor	= Brushes.Green;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "High Energy Color", GroupName = "Transition", Order = 1)]
		public Brush TransitionUpColor
		{
			get { return pTransitionUpColor; }
			set { pTransitionUpColor = value; }
		}

		[Browsable(false)]
		public string pTransitionUpColorSerialize
		{
			get { return Serialize.BrushToString(pTransitionUpColor); }
			set { pTransitionUpColor = Serialize.StringToBrush(value); }
		}

		private Brush pTransitionDownColor	= Brushes.Red;
		[XmlIgnore]
		[Display(ResourceType = typeof(Custom.Resource), Name = "High Energy Color", GroupName = "Transition", Order = 2)]
		public Brush TransitionDownColor
		{
			get { return pTransitionDownColor; }
			set { pTransitionDownColor = value; }
		}

		[Browsable(false)]
		public string pTransitionDownColorSerialize
		{
			get { return Serialize.BrushToString(pTransitionDownColor); }
			set { pTransitionDownColor = Serialize.StringToBrush(value); }
		}

		private int nTransitionLineThickness	= 1;
		[Display(Name = "Line Thickness", Order = 3, GroupName = "Transition")]
		public int TransitionLineThickness
		{
			get { return nTransitionLineThickness; }
			// Clamped to at least 1.
			set { nTransitionLineThickness = Math.Max(1, value); }
		}

		/// <summary>
		/// NinjaScriptProperty makes this an indicator parameter, unlike the other settings here.
		/// </summary>
		[NinjaScriptProperty]
		[Display(ResourceType = typeof(Custom.Resource), Name="Line Style", GroupName = "Transition", Order=4)]
		public DashStyleHelper TransitionLineStlye
		{
			get { return eTransitionLineStlye; }
			set { eTransitionLineStlye	= value; }
		}

		[Display(Name = "Transition Alert sound", Order = 5, GroupName = "Transition")]
		[PropertyEditor("NinjaTrader.Gui.Tools.FilePathPicker", Filter = "Wav Files (*.wav)|*.wav")]
		public string sTransitionSound		{ get; set; }
		#endregion

		#endregion
	}
}

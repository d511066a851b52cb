using System;
using System.Text;
using System.Runtime.InteropServices;
using System.Drawing;

namespace GarteNo
{
	/// <summary>
	/// The debugger steps over these thin wrappers, so stepping into a call lands in the caller's
	/// next line and not inside the host dispatch.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static class AFMisc
	{
		/// <summary>
		/// Each host function name is converted to bytes once, when the class is first used, and
		/// reused on every call. The spelling and case are passed through unchanged, so a
		/// mixed-case name such as "RequestTimedRefresh" must stay exactly as written.
		/// </summary>
		private static readonly byte[] FnStaticVarGet = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARGET");
		private static readonly byte[] FnStaticVarGetText = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARGETTEXT");
		private static readonly byte[] FnStaticVarSet = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARSET");
		private static readonly byte[] FnStaticVarSetText = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARSETTEXT");
		private static readonly byte[] FnStaticVarRemove = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARREMOVE");
		private static readonly byte[] FnStaticVarCount = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARCOUNT");
		private static readonly byte[] FnStaticVarCompareExchange = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARCOMPAREEXCHANGE");
		private static readonly byte[] FnStaticVarGetRankedSymbols = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARGETRANKEDSYMBOLS");
		private static readonly byte[] FnStaticVarGenerateRanks = GarteNo.PlugIn.ABHost.StringToByteArray("STATICVARGENERATERANKS");

		private static readonly byte[] FnVarGet = GarteNo.PlugIn.ABHost.StringToByteArray("VARGET");
		private static readonly byte[] FnVarGetText = GarteNo.PlugIn.ABHost.StringToByteArray("VARGETTEXT");
		private static readonly byte[] FnVarSet = GarteNo.PlugIn.ABHost.StringToByteArray("VARSET");
		private static readonly byte[] FnVarSetText = GarteNo.PlugIn.ABHost.StringToByteArray("VARSETTEXT");
		private static readonly byte[] FnNz = GarteNo.PlugIn.ABHost.StringToByteArray("NZ");
		private static readonly byte[] FnIsFinite = GarteNo.PlugIn.ABHost.StringToByteArray("ISFINITE");
		private static readonly byte[] FnIsNull = GarteNo.PlugIn.ABHost.StringToByteArray("ISNULL");
		private static readonly byte[] FnIsNaN = GarteNo.PlugIn.ABHost.StringToByteArray("ISNAN");
		private static readonly byte[] FnIsTrue = GarteNo.PlugIn.ABHost.StringToByteArray("ISTRUE");
		private static readonly byte[] FnAlmostEqual = GarteNo.PlugIn.ABHost.StringToByteArray("ALMOSTEQUAL");
		private static readonly byte[] FnStatus = GarteNo.PlugIn.ABHost.StringToByteArray("STATUS");
		private static readonly byte[] FnStudy = GarteNo.PlugIn.ABHost.StringToByteArray("STUDY");
		private static readonly byte[] FnVersion = GarteNo.PlugIn.ABHost.StringToByteArray("VERSION");
		private static readonly byte[] FnGetChartId = GarteNo.PlugIn.ABHost.StringToByteArray("GETCHARTID");
		private static readonly byte[] FnGetPerformanceCounter = GarteNo.PlugIn.ABHost.StringToByteArray("GETPERFORMANCECOUNTER");
		private static readonly byte[] FnGetRTData = GarteNo.PlugIn.ABHost.StringToByteArray("GETRTDATA");
		private static readonly byte[] FnGetRTDataForeign = GarteNo.PlugIn.ABHost.StringToByteArray("GETRTDATAFOREIGN");
		private static readonly byte[] FnGetExtraData = GarteNo.PlugIn.ABHost.StringToByteArray("GETEXTRADATA");
		private static readonly byte[] FnPopupWindow = GarteNo.PlugIn.ABHost.StringToByteArray("POPUPWINDOW");
		private static readonly byte[] FnSay = GarteNo.PlugIn.ABHost.StringToByteArray("SAY");
		private static readonly byte[] FnSetBarsRequired = GarteNo.PlugIn.ABHost.StringToByteArray("SETBARSREQUIRED");
		private static readonly byte[] FnSelectedValue = GarteNo.PlugIn.ABHost.StringToByteArray("SELECTEDVALUE");
		private static readonly byte[] FnRequestTimedRefresh = GarteNo.PlugIn.ABHost.StringToByteArray("RequestTimedRefresh");
		private static readonly byte[] FnGetCursorMouseButtons = GarteNo.PlugIn.ABHost.StringToByteArray("GetCursorMouseButtons");
		private static readonly byte[] FnGetCursorXPosition = GarteNo.PlugIn.ABHost.StringToByteArray("GetCursorXPosition");
		private static readonly byte[] FnGetCursorYPosition = GarteNo.PlugIn.ABHost.StringToByteArray("GetCursorYPosition");
		private static readonly byte[] Fn_Trace = GarteNo.PlugIn.ABHost.StringToByteArray("_Trace");
		private static readonly byte[] Fn_Tracef = GarteNo.PlugIn.ABHost.StringToByteArray("_Tracef");
		private static readonly byte[] FnFirstVisibleValue = GarteNo.PlugIn.ABHost.StringToByteArray("FIRSTVISIBLEVALUE");
		private static readonly byte[] FnLastVisibleValue = GarteNo.PlugIn.ABHost.StringToByteArray("LASTVISIBLEVALUE");
		private static readonly byte[] FnLowestVisibleValue = GarteNo.PlugIn.ABHost.StringToByteArray("LOWESTVISIBLEVALUE");
		private static readonly byte[] FnHighestVisibleValue = GarteNo.PlugIn.ABHost.StringToByteArray("HIGHESTVISIBLEVALUE");
		private static readonly byte[] FnPlaySound = GarteNo.PlugIn.ABHost.StringToByteArray("PLAYSOUND");
		private static readonly byte[] FnShellExecute = GarteNo.PlugIn.ABHost.StringToByteArray("SHELLEXECUTE");
		private static readonly byte[] FnGetAsyncKeyState = GarteNo.PlugIn.ABHost.StringToByteArray("GETASYNCKEYSTATE");
		private static readonly byte[] FnNoteGet = GarteNo.PlugIn.ABHost.StringToByteArray("NOTEGET");
		private static readonly byte[] FnNoteSet = GarteNo.PlugIn.ABHost.StringToByteArray("NOTESET");
		private static readonly byte[] FnAddColumn = GarteNo.PlugIn.ABHost.StringToByteArray("ADDCOLUMN");
		private static readonly byte[] FnAddSummaryRows = GarteNo.PlugIn.ABHost.StringToByteArray("ADDSUMMARYROWS");
		private static readonly byte[] FnAddTextColumn = GarteNo.PlugIn.ABHost.StringToByteArray("ADDTEXTCOLUMN");
		private static readonly byte[] FnSetSortColumns = GarteNo.PlugIn.ABHost.StringToByteArray("SETSORTCOLUMNS");
		private static readonly byte[] FnAddRankColumn = GarteNo.PlugIn.ABHost.StringToByteArray("ADDRANKCOLUMN");
		private static readonly byte[] FnAddRow = GarteNo.PlugIn.ABHost.StringToByteArray("ADDROW");
		private static readonly byte[] FnEncodeColor = GarteNo.PlugIn.ABHost.StringToByteArray("ENCODECOLOR");
		private static readonly byte[] FnGetPriceStyle = GarteNo.PlugIn.ABHost.StringToByteArray("GETPRICESTYLE");
		private static readonly byte[] FnLineArray = GarteNo.PlugIn.ABHost.StringToByteArray("LINEARRAY");
		private static readonly byte[] FnXYChartSetAxis = GarteNo.PlugIn.ABHost.StringToByteArray("XYChartSetAxis");
		private static readonly byte[] FnXYChartAddPoint = GarteNo.PlugIn.ABHost.StringToByteArray("XYChartAddPoint");
		private static readonly byte[] FnEnableTextOutput = GarteNo.PlugIn.ABHost.StringToByteArray("EnableTextOutput");
		private static readonly byte[] FnClipboardGet = GarteNo.PlugIn.ABHost.StringToByteArray("CLIPBOARDGET");
		private static readonly byte[] FnClipboardSet = GarteNo.PlugIn.ABHost.StringToByteArray("CLIPBOARDSET");
		private static readonly byte[] FnWriteIf = GarteNo.PlugIn.ABHost.StringToByteArray("WRITEIF");
		private static readonly byte[] FnSectionName = GarteNo.PlugIn.ABHost.StringToByteArray("_SECTION_NAME");
		private static readonly byte[] FnSectionBegin = GarteNo.PlugIn.ABHost.StringToByteArray("_SECTION_BEGIN");
		private static readonly byte[] FnSectionEnd = GarteNo.PlugIn.ABHost.StringToByteArray("_SECTION_END");
		private static readonly byte[] FnDefaultName = GarteNo.PlugIn.ABHost.StringToByteArray("_DEFAULT_NAME");
		private static readonly byte[] FnParamValues = GarteNo.PlugIn.ABHost.StringToByteArray("_PARAM_VALUES");
		private static readonly byte[] FnError = GarteNo.PlugIn.ABHost.StringToByteArray("Error");
		private static readonly byte[] FnGetFormulaPath = GarteNo.PlugIn.ABHost.StringToByteArray("GetFormulaPath");
		private static readonly byte[] FnNullCount = GarteNo.PlugIn.ABHost.StringToByteArray("NullCount");
		private static readonly byte[] FnSparseCompress = GarteNo.PlugIn.ABHost.StringToByteArray("SparseCompress");
		private static readonly byte[] FnSparseExpand = GarteNo.PlugIn.ABHost.StringToByteArray("SparseExpand");

		// stocknum in AddColumn
		public const string StockNum = "stocknum";
		// action exploration function
		public const string Action = "action";
		// extended version of "action" 
		public const string ActionEx = "ActionEx";
		// exploration range theFrom date
		public const string RangeFromDate = "rangefromdate";
		// exploration range to date
		public const string RangeToDate = "rangetodate";
		// exploration range theFrom time
		public const string RangeFromTime = "rangefromtime";
		// exploration range to time
		public const string RangeToTime = "rangetotime";
		// hides all signals outside of the exploration range
		public const string BarInRange = "barinrange";
		// new filter that hides all signals that fall outside of the chart canvas area
		public const string BarVisible = "barvisible";
		// returns 1 for the first bar inside of exploration range or 0 for all other bars outside
		public const string FirstBarInRange = "firstbarinrange";
		// returns 1 for the last bar inside of exploration range or 0 for all other bars
		public const string LastBarInRange = "lastbarinrange";
		// if non-0 buys are delayed (by specified number of bars) until stop is not hit
		public const string BuyDelay = "buydelay";
		// if non-0 sells are delayed
		public const string SellDelay = "selldelay";
		// if non-0 shorts are delayed
		public const string ShortDelay = "shortdelay";
		// if non-0 covers are delayed
		public const string CoverDelay = "coverdelay";
		// set to 1 to mark bar before first test bar
		public const string FirstBarInTest = "firstbarintest";
		// set to 1 to mark bar where test has to end
		public const string LastBarInTest = "lastbarintest";
		// set to 1 for the first visible bar (1st bar in chart viewport)
		public const string FirstVisibleBar = "firstvisiblebar";
		// set to 1 for the last visible bar (last bar in chart viewport)
		public const string LastVisibleBar = "lastvisiblebar";
		// returns the distance between the first visible bar and the bar (using bar indexes) (read only)
		public const string FirstVisibleBarIndex = "firstvisiblebarindex";
		// returns the distance between the last visible bar and the bar (using bar indexes) (read only)
		public const string LastVisibleBarIndex = "lastvisiblebarindex";
		// indicates if analysis is refreshed
		public const string RedrawAction = "redrawaction";
		// provides chart canvas width in pixels
		public const string PXWidth = "pxwidth";
		// provides chart canvas height in pixels
		public const string PXHeight = "pxheight";
		// provides minimum of Y axis in pixels (scaled from pixels to values)
		public const string AxisMinY = "axisminy";
		// provides maximum of Y axis in pixels (scaled from pixels to values)
		public const string AxisMaxY = "axismaxy";
		// provides chart canvas left border position in pixels
		public const string PXChartLeft = "pxchartleft";
		// provides chart canvas top position in pixels
		public const string PXChartTop = "pxcharttop";
		// provides chart canvas right position in pixels
		public const string PXChartRight = "pxchartright";
		// provides chart canvas bottom position in pixels
		public const string PXChartBottom = "pxchartbottom";
		// provides chart canvas width in pixels
		public const string PXChartWidth = "pxchartwidth";
		// provides chart canvas height in pixels
		public const string PXChartHeight = "pxchartheight";
		// provides the coord of the right border of the last bar in pixels
		public const string LastBarEnd = "lastbarend";
		// provides the width in pixels of the period of time between the right border of the chart and the last bar
		public const string LastBarTimeLeft = "lastbartimeleft";

		public const string TimeShift = "timeshift";
		public const float FormatChar = -998.0f;
		public const float FormatDateTime = -999.0f;

		public const string ThreadID = "threadid";

		#region Static Variables

		public static ATVar StaticVarGet(string varName)
		{
			return StaticVarGet(varName, true);
		}

		public static ATVar StaticVarGet(string varName, bool align)
		{
			// Version gate. Hosts older than 5.25 get the one-argument form, so on those hosts the
			// align flag is silently dropped.
			if (GarteNo.PlugIn.ABHost.abVersion >= 5.25f)
				return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarGet, new ATVar(varName), new ATVar(align));
			else // align parameter was not implemented in AB earlier than 5.24.2
				return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarGet, new ATVar(varName));
		}

		public static string StaticVarGetText(string varName)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarGetText, new ATVar(varName)).GetString();
		}

		public static float StaticVarSet(string varName, float value)
		{
			// The trailing 0 is the persist argument. Every overload without a persist parameter
			// passes 0.
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSet, new ATVar(varName), new ATVar(value), new ATVar(0)).GetFloat();
		}

		public static float StaticVarSet(string varName, ATArray value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSet, new ATVar(varName), new ATVar(value), new ATVar(0)).GetFloat();
		}

		public static float StaticVarSet(string varName, ATVar value, float persist)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSet, new ATVar(varName), value, new ATVar(persist)).GetFloat();
		}

		public static float StaticVarSet(string varName, ATVar value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSet, new ATVar(varName), value, new ATVar(0)).GetFloat();
		}

		public static float StaticVarSetText(string varName, string value, float persist)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSetText, new ATVar(varName), new ATVar(value), new ATVar(persist)).GetFloat();
		}

		public static float StaticVarSetText(string varName, string value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarSetText, new ATVar(varName), new ATVar(value), new ATVar(0)).GetFloat();
		}

		public static float StaticVarRemove(string varName)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarRemove, new ATVar(varName)).GetFloat();
		}

		public static float StaticVarCount()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarCount).GetFloat();
		}

		/// <summary>
		/// The exchange value comes before the comperand, matching the host's argument order.
		/// Swapping them would compare against the wrong value.
		/// </summary>
		public static float StaticVarCompareExchange(string varName, float exchange, float comperand)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarCompareExchange, new ATVar(varName), new ATVar(exchange), new ATVar(comperand)).GetFloat();
		}

		public static void StaticVarGenerateRanks(string outputprefix, string inputprefix, float topranks, float tiemode)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarGenerateRanks, new ATVar(outputprefix), new ATVar(inputprefix), new ATVar(topranks), new ATVar(tiemode));
		}

		public static string StaticVarGetRankedSymbols(string outputprefix, string inputprefix, float datetime)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStaticVarGetRankedSymbols, new ATVar(outputprefix), new ATVar(inputprefix), new ATVar(datetime)).GetString();
		}

		#endregion

		#region AFL Variables
		/// <summary>Gets runtime AFL variable.</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <returns>Value of requested variable.</returns>
		/// <remarks>Obsolete. Use members of ATAfl class instead.</remarks>
		[Obsolete("Please, use ATAfl class instead.")]
		public static ATVar VarGet(string varName)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarGet, new ATVar(varName));
		}

		/// <summary>Gets Text representation of runtime AFL variable. (ExplorationLineText, FooterText need this.)</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <returns>Value of requested variable.</returns>
		[Obsolete("Please, use ATAfl class instead.")]
		public static string VarGetText(string varName)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarGetText, new ATVar(varName)).GetString();
		}

		/// <summary>Sets runtime AFL variable value.</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <param name="value">New variable value.</param>
		/// <returns>Number of variable bars.</returns>
		[Obsolete("Please, use ATAfl class instead.")]
		public static float VarSet(string varName, ATVar value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarSet, new ATVar(varName), value).GetFloat();
		}

		/// <summary>Sets runtime AFL variable value.</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <param name="value">New variable value.</param>
		/// <returns>Number of variable bars.</returns>
		[Obsolete("Please, use ATAfl class instead.")]
		public static float VarSet(string varName, float value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarSet, new ATVar(varName), new ATVar(value)).GetFloat();
		}

		/// <summary>Sets runtime AFL variable value.</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <param name="value">New variable value.</param>
		/// <returns>Number of variable bars.</returns>
		[Obsolete("Please, use ATAfl class instead.")]
		public static float VarSet(string varName, ATArray value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarSet, new ATVar(varName), new ATVar(value)).GetFloat();
		}

		/// <summary>Sets Text representation of runtime AFL variable. (ExplorationLineText, FooterText need this.)</summary>
		/// <param name="varName">Variable name. Use the constants provided by AFMisc class.</param>
		/// <param name="value">New text value.</param>
		/// <returns>1 if variable was set.</returns>
		[Obsolete("Please, use ATAfl class instead.")]
		public static float VarSetText(string varName, string value)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVarSetText, new ATVar(varName), new ATVar(value)).GetFloat();
		}

		#endregion

		#region AFL Related

		/// <summary>Change Null (INF, NaN) values to default value if any.</summary>
		/// <param name="array">Array to check for null values.</param>
		/// <param name="defValue">Value that should be returned instead or null ones.</param>
		/// <returns>Array with Null values changed to default value.</returns>
		public static unsafe ATArray Nz(ATArray array, float defValue)
		{
			// Both defaults are rejected before the host call, so an invalid default never
			// produces a native result buffer.
			if (defValue == ATFloat.NullValue)
				throw new ArgumentException("Nz function cannot be called with null float value.");
			if (Single.IsNaN(defValue))
				throw new ArgumentException("Nz function cannot be called with NaN float value.");

			float* pTarget;
			// The host fills pTarget with a new buffer that holds the replaced values. The result
			// wraps that pointer with the input's length, so the two arrays have the same length.
			PlugIn.Protected.DotNetHostInterop.ExtraArrayFloat(array.array, defValue, &pTarget, array.length);
			return new ATArray(pTarget, array.length);
		}

		public static unsafe ATArray Nz(ATArray array)
		{
			float* pTarget;
			// A default of 0 is used, so the bad-default checks of the other overload cannot apply
			// here.
			PlugIn.Protected.DotNetHostInterop.ExtraArrayFloat(array.array, 0.0f, &pTarget, array.length);
			return new ATArray(pTarget, array.length);
		}

		/// <summary>Change Null (INF, NaN) value to default value if needed.</summary>
		/// <param name="number">Number to check for null value.</param>
		/// <param name="defValue">Value that should be returned instead or null one.</param>
		/// <returns>Value with Null changed to default value.</returns>
		public static float Nz(float number, float defValue)
		{
			if (defValue == ATFloat.NullValue)
				throw new ArgumentException("Nz function cannot be called with null float value.");
			if (Single.IsNaN(defValue))
				throw new ArgumentException("Nz function cannot be called with NaN float value.");

			// Null, either infinity and NaN are all replaced. For example, Nz(NaN, 3) returns 3
			// and Nz(2.5, 3) returns 2.5.
			if (number == ATFloat.NullValue || Single.IsInfinity(number) || Single.IsNaN(number))
				return defValue;
			return number;
		}

		public static float Nz(float number)
		{
			if (number == ATFloat.NullValue || Single.IsInfinity(number) || Single.IsNaN(number))
				return 0.0f;
			return number;
		}

		/// <summary>Create array of ones or zeros depending on array values.</summary>
		/// <param name="array">Array to check for null (INF, NaN) values.</param>
		/// <returns>Array of ones if the input array value is not null, zeros otherwise.</returns>
		public static unsafe ATArray IsFinite(ATArray array)
		{
			// The result takes its length from a new default array, not from the input. The loop
			// walks retArray.length elements of the source, so the source must be at least that
			// long.
			ATArray retArray = new ATArray();
			float* pTarget = retArray.array;
			float* pSource = array.array;

			for (int i = 0; i < retArray.length; i++)
			{
				// Null and NaN give Null, not 0. Only a true infinity gives 0 and everything else
				// gives 1. For example, {Null, +Inf, 4} becomes {Null, 0, 1}.
				if (*pSource == ATFloat.NullValue || Single.IsNaN(*pSource))
					*pTarget = ATFloat.NullValue;
				else if (Single.IsInfinity(*pSource))
					*pTarget = 0.0f;
				else
					*pTarget = 1.0f;

				pTarget++;
				pSource++;
			}

			return retArray;
		}

		/// <summary>Create one or zero value depending on array value.</summary>
		/// <param name="array">Number to check for null (INF, NaN) value.</param>
		/// <returns>Value of one if the input value is not null, zero otherwise.</returns>
		public static float IsFinite(float number)
		{
			// Same mapping as the array form: Null or NaN returns Null, infinity returns 0,
			// anything else returns 1.
			if (number == ATFloat.NullValue || Single.IsNaN(number))
				return ATFloat.NullValue;
			else if (Single.IsInfinity(number))
				return 0.0f;
			else
				return 1.0f;
		}

		/// <summary>Create array representation of the specified array where ones represent null (INF, NaN) values for the input array and zeros are used for non-null values.</summary>
		/// <param name="array">Array to check for null (INF, NaN) values.</param>
		/// <returns>Array of ones if the input array value is null, zeros otherwise.</returns>
		public static unsafe ATArray IsNull(ATArray array)
		{
			ATArray retArray = new ATArray();
			float* pTarget = retArray.array;
			float* pSource = array.array;

			// NaN counts as null only in a 32-bit process. In a 64-bit process only an exact
			// NullValue gives 1, so the same NaN input gives 1 on 32-bit and 0 on 64-bit.
			if (IntPtr.Size == 4)
			{
				for (int i = 0; i < retArray.length; i++)
				{
					if (*pSource == ATFloat.NullValue || Single.IsNaN(*pSource))
						*pTarget = 1.0f;
					else
						*pTarget = 0.0f;

					pTarget++;
					pSource++;
				}
			}
			else  // 64-bit
			{
				for (int i = 0; i < retArray.length; i++)
				{
					if (*pSource == ATFloat.NullValue)
						*pTarget = 1.0f;
					else
						*pTarget = 0.0f;

					pTarget++;
					pSource++;
				}
			}

			return retArray;
		}

		/// <summary>Create one or zero value depending for the input number value.</summary>
		/// <param name="array">Number to check for null (INF, NaN) value.</param>
		/// <returns>One if the input value is null, zero otherwise.</returns>
		public static float IsNull(float number)
		{
			// Same pointer-size split as the array form. NaN returns 1 only when IntPtr.Size is 4.
			if (IntPtr.Size == 4)
			{
				if (number == ATFloat.NullValue || Single.IsNaN(number))
					return 1.0f;
				else
					return 0.0f;
			}
			else // 64-bit
			{
				if (number == ATFloat.NullValue)
					return 1.0f;
				else
					return 0.0f;
			}
		}

		/// <summary>Create array representation of the specified array where Null values represent NaN values for the input array and zeros are used for non-NaN values.</summary>
		/// <param name="array">Array to check for NaN values.</param>
		/// <returns>Array of Nulls if the input array value is NaN, zeros otherwise.</returns>
		public static unsafe ATArray IsNaN(ATArray array)
		{
			ATArray retArray = new ATArray();
			float* pTarget = retArray.array;
			float* pSource = array.array;

			// The index is shared by both loops. The second loop resumes where the leading run of
			// Nulls ended and does not start again from 0.
			int i = 0;
			// Null values are always NaNs, so we keep here Nulls
			for (; i < retArray.length && *pSource == ATFloat.NullValue; i++)
			{
				*pTarget = ATFloat.NullValue;
				pTarget++;
				pSource++;
			}
			// The result holds only Null or 0, never 1. For example, {Null, NaN, 7} becomes {Null,
			// Null, 0}.
			for (; i < retArray.length; i++)
			{
				if (*pSource == ATFloat.NullValue)
					*pTarget = ATFloat.NullValue;
				else if (Single.IsNaN(*pSource))
					*pTarget = ATFloat.NullValue;
				else
					*pTarget = 0.0f;

				pTarget++;
				pSource++;
			}

			return retArray;
		}

		/// <summary>Create Null or zero value depending for the input number value.</summary>
		/// <param name="array">Number to check for NaN value.</param>
		/// <returns>Null if the input value is NaN, zero otherwise.</returns>
		public static float IsNaN(float number)
		{
			// Null and NaN both return Null and every other value returns 0, matching the array
			// form.
			if (number == ATFloat.NullValue)
				return ATFloat.NullValue;
			else if (Single.IsNaN(number))
				return ATFloat.NullValue;
			else
				return 0.0f;
		}

		/// <summary>Create array representation of the specified array where ones represent logical true value for the input array and zeros are used for logical false value. Returns the same values as the operator "!" but no null values.</summary>
		/// <param name="array">Array to check for logical True or False values.</param>
		/// <returns>Array of ones if the input array value is logical True, zeros otherwise.</returns>
		public static unsafe ATArray IsTrue(ATArray array)
		{
			float* pTarget;
			// The 32-bit path delegates to the host copy and wraps the returned buffer with the
			// input length.
			if (IntPtr.Size == 4)
			{
				PlugIn.Protected.DotNetHostInterop.BoolCopyArrayToArray(array.array, &pTarget, array.length);
				return new ATArray(pTarget, array.length);
			}
			else
			{
				// on 64-bit size ATArray is not trunked
				ATArray retArray = new ATArray(0.0f);
				// Null gives 0, NaN gives 1 and any other nonzero value gives 1. For example,
				// {Null, NaN, 0, -2} becomes {0, 1, 0, 1}.
				for (int i = 0; i < array.length; ++i)
					if (array[i] == ATFloat.NullValue)
						retArray[i] = 0.0f;
					else if (Single.IsNaN(array[i]))
						retArray[i] = 1.0f;
					else
						retArray[i] = (array[i] != 0.0f) ? 1.0f : 0.0f;

				return retArray;
			}
		}

		/// <summary>Create one or zero value depending for the input number value.</summary>
		/// <param name="array">Number to check for logical true value.</param>
		/// <returns>One if the input value is logical True, zero otherwise.</returns>
		public static float IsTrue(float value)
		{
			// The scalar form follows ATFloat.IsTrue and does not use the per-element rules of the
			// array loop.
			return ATFloat.IsTrue(value) ? 1.0f : 0.0f;
		}

		/// <summary>Calculates the logical equality between two arrays of floating point numbers.</summary>
		public static ATArray AlmostEqual(ATArray array1, ATArray array2, float unit)
		{
			// The result length is taken from array1. Element-wise results beyond that length are
			// not read back.
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array1), new ATVar(array2), new ATVar(unit)).GetArray(array1.length);
		}

		/// <summary>Calculates the logical equaity between a/const array and number for floating point numbers.</summary>
		public static ATArray AlmostEqual(ATArray array, float number, float unit)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array), new ATVar(number), new ATVar(unit)).GetArray(array.length);
		}

		/// <summary>Calculates the logical equaity between a/const array and number for floating point numbers.</summary>
		public static ATArray AlmostEqual(float number, ATArray array, float unit)
		{
			// The array is sent first and the number second, the same order as the array-first
			// overload.
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array), new ATVar(number), new ATVar(unit)).GetArray(array.length);
		}


		/// <summary>Calculates the logical equaity between two floating point numbers.</summary>
		public static float AlmostEqual(float number1, float number2, float unit)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(number1), new ATVar(number2), new ATVar(unit)).GetFloat();
		}


		/// <summary>Calculates the logical equaity between two arrays of floating point numbers.</summary>
		public static ATArray AlmostEqual(ATArray array1, ATArray array2)
		{
			// Overloads without a unit pass 5 as the unit.
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array1), new ATVar(array2), new ATVar(5)).GetArray(array1.length);
		}

		/// <summary>Calculates the logical equaity between a/const array and number for floating point numbers.</summary>
		public static ATArray AlmostEqual(ATArray array, float number)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array), new ATVar(number), new ATVar(5)).GetArray(array.length);
		}

		/// <summary>Calculates the logical equaity between a/const array and number for floating point numbers.</summary>
		public static ATArray AlmostEqual(float number, ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(array), new ATVar(number), new ATVar(5)).GetArray(array.length);
		}

		/// <summary>Calculates the logical equaity between two floating point numbers.</summary>
		public static float AlmostEqual(float number1, float number2)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnAlmostEqual, new ATVar(number1), new ATVar(number2), new ATVar(5)).GetFloat();
		}


		/// <summary>Makes GarteNo recalculate the current formula every time particular bar is updated.</summary>
		/// <param name="statusString">Describes the event.</param>
		/// <returns>AFL Status function.</returns>
		/// <remarks>Obsolete. Use StatusV, StatusA, StatusAction or StatusActionEx instead.</remarks>
		[Obsolete("Use StatusV instead.")]
		public static float Status(string statusString)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStatus, new ATVar(statusString)).GetFloat();
		}

		/// <summary>Returns requested status as Action.</summary>
		/// <returns>AFL Status function.</returns>
		public static Action StatusAction()
		{
			// The host returns a float, which is truncated to int before the enum cast. A
			// fractional value would map to its truncated member.
			return (Action)(int)GarteNo.PlugIn.ABHost.CallFunction(FnStatus, new ATVar(AFMisc.Action)).GetFloat();
		}

		/// <summary>Returns requested status as ActionEx.</summary>
		/// <returns>AFL Status function.</returns>
		public static ActionEx StatusActionEx()
		{
			return (ActionEx)(int)GarteNo.PlugIn.ABHost.CallFunction(FnStatus, new ATVar(AFMisc.ActionEx)).GetFloat();
		}

		/// <summary>Makes GarteNo recalculate the current formula every time particular bar is updated and return variant.</summary>
		/// <param name="statusString">Describes the event.</param>
		/// <returns>AFL Status function.</returns>
		public static ATVar StatusV(string statusString)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnStatus, new ATVar(statusString));
		}

		/// <summary>Makes GarteNo recalculate the current formula every time particular bar is updated.</summary>
		/// <param name="statusString">Describes the event.</param>
		/// <returns>AFL Status function.</returns>
		/// <remarks>Obsolete. Use StatusV, StatusA, StatusAction or StatusActionEx instead.</remarks>
		[Obsolete("Use StatusV instead.")]
		public static ATArray StatusA(string statusString)
		{
			// The status is read back as an array through GetArray(true).
			return GarteNo.PlugIn.ABHost.CallFunction(FnStatus, new ATVar(statusString)).GetArray(true);
		}

		/// <summary>Retrieves result of another study defined by its Study ID in the existing chart.</summary>
		/// <param name="studyId">The Study ID to obtain array of values for.</param>
		/// <returns>Returns floating point array equal to the length of the current one.</returns>
		public static ATArray Study(string studyId)
		{
			// The defaults are chart ID 1 and automatic scale.
			return Study(studyId, 1.0f, Scale.Auto);
		}

		public static ATArray Study(string studyId, float chartId)
		{
			return Study(studyId, chartId, Scale.Auto);
		}

		public static ATArray Study(string studyId, float chartId, Scale scale)
		{
			// The enum is passed to the host as its integer value in float form.
			return Study(studyId, chartId, (float)scale);
		}

		public static ATArray Study(string studyId, float chartId, float scale)
		{
			// Hosts older than 5.25 get no scale argument, so on those hosts the scale is ignored.
			if (GarteNo.PlugIn.ABHost.abVersion >= 5.25f)
				return GarteNo.PlugIn.ABHost.CallFunction(FnStudy, new ATVar(studyId), new ATVar(chartId), new ATVar(scale)).GetArray();
			else // scale parameter was not implemented before 5.25
				return GarteNo.PlugIn.ABHost.CallFunction(FnStudy, new ATVar(studyId), new ATVar(chartId)).GetArray();
		}

		/// <summary>Returns the version of GarteNo.</summary>
		/// <returns>GarteNo Version.</returns>
		public static float Version(float minRequired)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnVersion, new ATVar(minRequired)).GetFloat();
		}

		public static float Version()
		{
			// A minimum of 0 is passed, so any host version satisfies the required-version
			// argument.
			return GarteNo.PlugIn.ABHost.CallFunction(FnVersion, new ATVar(0.0f)).GetFloat();
		}

		/// <summary>Obtains ID of currently selected chart pane.</summary>
		/// <returns>ID of currently selected chart pane.</returns>
		public static float GetChartId()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetChartId).GetFloat();
		}

		public static float GetPerformanceCounter()
		{
			// Passes 0 as reset, the same as calling with reset false.
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetPerformanceCounter, new ATVar(0.0f)).GetFloat();
		}

		public static float GetPerformanceCounter(bool reset)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetPerformanceCounter, new ATVar(reset)).GetFloat();
		}

		public static float GetPerformanceCounter(float reset)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetPerformanceCounter, new ATVar(reset)).GetFloat();
		}

		/// <summary>Retrieves Realtime quote field data (if real-time quotes are available).</summary>
		/// <param name="field">
		/// Variable name. Use the following constants:
		/// "Bid"
		/// "Ask"
		/// </param>
		/// <returns>requested field value.</returns>
		public static float GetRTData(string field)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetRTData, new ATVar(field)).GetFloat();
		}

		/// <summary>Retrieves Realtime quote field data of a forein symbol.</summary>
		/// <param name="field">
		/// Variable name. Use the following constants:
		/// "Bid"
		/// "Ask"
		/// </param>
		/// <returns>requested field value.</returns>
		public static float GetRTDataForeign(string field, string symbol)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetRTDataForeign, new ATVar(field), new ATVar(symbol)).GetFloat();
		}

		/// <summary>Returns information about the extra data variables charted in format.
		/// This function works only when called INSIDE of the format charting function.
		/// That means, it must be called either directly from a format charting function
		/// or from a user-defined function that is called directly from a format charting function.</summary>
		/// <param name="field">
		/// Extra data variable name. Few examples below:
		/// "GraphXSpace"
		/// "BarHeight"
		/// "StaticColor"
		/// "CandleBorderColor0"
		/// "CandleBorderColor" + WriteVal(i) so use only proper variables (vary depending on format charting function)
		/// "TransparentCandle"
		/// "TransparentBar"
		/// "TransparentPoint"
		/// "ThickAssigned"
		/// "StaticColorAssigned"
		/// "FColorAssigned"
		/// "TitlePositionRow"
		/// "TitleIndent"
		/// "TitleMaxWidth" []
		/// </param>
		/// <returns>information about the requested variable</returns>
		/// <remarks>Available in GarteNo version 4.60 beta or later.</remarks>
		public static ATVar GetExtraData(string field)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetExtraData, new ATVar(field));
		}

		/// <summary>Centers Realtime tooltip on specified position.</summary>
		public static void PopupWindow(string bodyText, string captionText, float timeOut, float left, float top, float width, float height, float captureFocus)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnPopupWindow, new ATVar(bodyText), new ATVar(captionText), new ATVar(timeOut), new ATVar(left), new ATVar(top), new ATVar(width), new ATVar(height), new ATVar(captureFocus));
		}

		public static void PopupWindow(string bodyText, string captionText, float timeOut, float left, float top, float width, float height)
		{
			// Omitted captureFocus is passed as 1.
			PopupWindow(bodyText, captionText, timeOut, left, top, width, height, 1);
		}

		public static void PopupWindow(string bodyText, string captionText, float timeOut, float left, float top)
		{
			// Omitted width and height are passed as -1.
			PopupWindow(bodyText, captionText, timeOut, left, top, -1, -1, 1);
		}

		public static void PopupWindow(string bodyText, string captionText, float timeOut)
		{
			// Omitted position and size are all passed as -1.
			PopupWindow(bodyText, captionText, timeOut, -1, -1, -1, -1, 1);
		}

		public static void PopupWindow(string bodyText, string captionText)
		{
			// The default timeout passed is 5.0.
			PopupWindow(bodyText, captionText, 5.0f, -1, -1, -1, -1, 1);
		}

		/// <summary>Says particular text.</summary>
		public static void Say(string text, bool purge)
		{
			// purge is sent as 1 or 0, not as a bool variant.
			GarteNo.PlugIn.ABHost.CallFunction(FnSay, new ATVar(text), new ATVar(purge ? 1 : 0));
		}

		public static void Say(string text)
		{
			// The single-argument form always purges.
			Say(text, true);
		}

		/// <summary>Sets number of bars required before the first bar of data would get counted in.</summary>
		public static void SetBarsRequired()
		{
			// Both references are passed as -1 when omitted.
			GarteNo.PlugIn.ABHost.CallFunction(FnSetBarsRequired, new ATVar(-1.0f), new ATVar(-1.0f));
		}


		/// <summary>Sets number of bars required before the first bar of data would get counted in.</summary>
		public static void SetBarsRequired(float backwardref)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSetBarsRequired, new ATVar(backwardref), new ATVar(-1.0f));
		}


		/// <summary>Sets number of bars required before the first bar of data would get counted in.</summary>
		public static void SetBarsRequired(float backwardref, float forwardref)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSetBarsRequired, new ATVar(backwardref), new ATVar(forwardref));
		}


		/// <summary>Sets number of bars required before the first bar of data would get counted in.</summary>
		public static void SetBarsRequired(BarsRequired backwardref)
		{
			// The forward reference defaults to -1.
			GarteNo.PlugIn.ABHost.CallFunction(FnSetBarsRequired, new ATVar(backwardref), new ATVar(-1.0f));
		}


		/// <summary>Sets number of bars required before the first bar of data would get counted in.</summary>
		public static void SetBarsRequired(BarsRequired backwardref, BarsRequired forwardref)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSetBarsRequired, new ATVar(backwardref), new ATVar(forwardref));
		}

		/// <summary>Shows function plotted or selected line values at the mouse position.</summary>
		/// <param name="array">Array to display value for.</param>
		/// <returns>The actual value under the mouse cursor for the plot or array.</returns>
		public static float SelectedValue(ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnSelectedValue, new ATVar(array)).GetFloat();
		}

		public static float RequestTimedRefresh(float interval, bool onlyVisible)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnRequestTimedRefresh, new ATVar(interval), new ATVar(onlyVisible)).GetFloat();
		}

		public static float RequestTimedRefresh(float interval)
		{
			// The single-argument form passes true for onlyVisible.
			return GarteNo.PlugIn.ABHost.CallFunction(FnRequestTimedRefresh, new ATVar(interval), new ATVar(true)).GetFloat();
		}

		public static float GetCursorMouseButtons()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorMouseButtons).GetFloat();
		}

		/// <summary>Obtains X-position of the mouse cursor over the chart in pixels.</summary>
		public static float GetCursorXPosition()
		{
			// The mode defaults to 0.
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorXPosition, new ATVar(0)).GetFloat();
		}

		public static float GetCursorXPosition(float mode)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorXPosition, new ATVar(mode)).GetFloat();
		}

		public static float GetCursorXPosition(MouseMode mode)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorXPosition, new ATVar((float)mode)).GetFloat();
		}

		public static float GetCursorYPosition(MouseMode mode)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorYPosition, new ATVar((float)mode)).GetFloat();
		}

		/// <summary>Obtains Y-position of the mouse cursor over the chart in pixels.</summary>
		public static float GetCursorYPosition(float mode)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorYPosition, new ATVar(mode)).GetFloat();
		}

		/// <summary>Obtains Y-position of the mouse cursor over the chart in pixels.</summary>
		public static float GetCursorYPosition()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetCursorYPosition, new ATVar(0)).GetFloat();
		}

		/// <summary>Writes specified message to a plausible debugger.</summary>
		/// <param name="message">Message to be sent to debugger.</param>
		/// <remarks>Obsolete. Use method Trace instead. Method _Trace doesn't confirm naming guidelines (not underscored)
		/// for more information please visit: http://www.microsoft.com/taiwan/msdn/library/dotnet/cpgenref/html/cpconusingidentifierswithdoubleleadingunderscores.asp 
		/// and http://blogs.msdn.com/fxcop/archive/2006/09/06/741268.aspx </remarks>
		[CLSCompliant(false)]
		[Obsolete("_Trace is not CLS compliant. Please use Trace instead.")]
		public static void _Trace(string message)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Trace, new ATVar(message));
		}

		/// <summary>Writes specified message to a plausible debugger.</summary>
		/// <param name="message">Message to be sent to debugger.</param>
		public static void Trace(string message)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Trace, new ATVar(message));
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format)
		{
			// The host is always given the format plus 20 value slots, 21 arguments in all. Unused
			// slots are filled with empty ATVar values, so every overload must keep the total at
			// 21.
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1)
		{
			// One supplied value plus 19 empty slots.
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10, ATVar p11)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10, ATVar p11, ATVar p12)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10, ATVar p11, ATVar p12, ATVar p13)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10, ATVar p11, ATVar p12, ATVar p13, ATVar p14)
		{
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Writes specified formatted message to a plausible debugger.</summary>
		/// <param name="format">Message to be sent to debugger.</param>
		public static void Tracef(string format, ATVar p1, ATVar p2, ATVar p3, ATVar p4, ATVar p5, ATVar p6, ATVar p7, ATVar p8, ATVar p9, ATVar p10, ATVar p11, ATVar p12, ATVar p13, ATVar p14, ATVar p15)
		{
			// Fifteen values plus five empty slots. This is the largest overload, leaving five of
			// the 20 slots unused.
			GarteNo.PlugIn.ABHost.CallFunction(Fn_Tracef, new ATVar(format), p1, p2, p3, p4, p5, p6, p7, p8, p9, p10, p11, p12, p13, p14, p15, new ATVar(), new ATVar(), new ATVar(), new ATVar(), new ATVar());
		}

		/// <summary>Returns floating point array representing Boolean variable with 1's showing which value is the first visible one and remaining 0's.</summary>
		/// <param name="array">Floating point array which values to return.</param>
		/// <returns>Floating point array with a specified pattern.</returns>
		public static float FirstVisibleValue(ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnFirstVisibleValue, new ATVar(array)).GetFloat();
		}

		/// <summary>Returns floating point array representing Boolean variable with 1's showing which value is the last visible one and remaining 0's.</summary>
		/// <param name="array">Floating point array which values to return.</param>
		/// <returns>Floating point array with a specified pattern.</returns>
		public static float LastVisibleValue(ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnLastVisibleValue, new ATVar(array)).GetFloat();
		}

		/// <summary>Returns a lowest value in an array between the first and the last visible one.</summary>
		/// <param name="array">Floating point array which values to return.</param>
		/// <returns>Floating point value.</returns>
		public static float LowestVisibleValue(ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnLowestVisibleValue, new ATVar(array)).GetFloat();
		}

		/// <summary>Returns a highest value in an array between the first and the last visible one.</summary>
		/// <param name="array">Floating point array which values to return.</param>
		/// <returns>Floating point value.</returns>
		public static float HighestVisibleValue(ATArray array)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnHighestVisibleValue, new ATVar(array)).GetFloat();
		}

		/// <summary>Play a sound specified by the file name (usually *.WAV files).</summary>
		/// <param name="fileName">Sound file name.</param>
		public static float PlaySound(string fileName)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnPlaySound, new ATVar(fileName)).GetFloat();
		}

		/// <summary>Opens file for editing or running a process and open target file.</summary>
		/// <param name="fileName">Target file depending on action.</param>
		/// <param name="arguments">Additional command line arguments for the process to be lanched.</param>
		/// <param name="workingdir">Default directory of the launched process.</param>
		public static float ShellExecute(string fileName, string arguments, string workingdir)
		{
			// The omitted showcmd is passed as 1.
			return GarteNo.PlugIn.ABHost.CallFunction(FnShellExecute, new ATVar(fileName), new ATVar(arguments), new ATVar(workingdir), new ATVar(1)).GetFloat();
		}

		/// <summary>Opens file for editing or running a process and open target file.</summary>
		/// <param name="fileName">Target file depending on action.</param>
		/// <param name="arguments">Additional command line arguments for the process to be lanched.</param>
		/// <param name="workingdir">Default directory of the launched process.</param>
		public static float ShellExecute(string fileName, string arguments, string workingdir, float showcmd)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnShellExecute, new ATVar(fileName), new ATVar(arguments), new ATVar(workingdir), new ATVar(showcmd)).GetFloat();
		}

		/// <summary>Determines whether a key is up or down at the time the function is called, and whether the key was pressed after a previous call to GetAsyncKeyState.</summary>
		/// <param name="virtualKey">Identifies the virtual-key code.</param>
		/// <returns>TRUE if the key was pressed after a previous call to GetAsyncKeyState, and FALSE otherwise.</returns>
		public static float GetAsyncKeyState(float virtualKey)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetAsyncKeyState, new ATVar(virtualKey)).GetFloat();
		}

		/// <summary>Gets note (description) for the specified symbol.</summary>
		/// <param name="symbol">Ticker to replace.</param>
		/// <returns>Note for the specified symbol.</returns>
		public static string NoteGet(string symbol)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnNoteGet, new ATVar(symbol)).GetString();
		}

		/// <summary>Sets note (description) for the specified symbol.</summary>
		/// <param name="symbol">Ticker to replace.</param>
		/// <param name="text">Note to appear once NoteGet is called.</param>
		/// <returns>Reserved for future use.</returns>
		public static float NoteSet(string symbol, string text)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnNoteSet, new ATVar(symbol), new ATVar(text)).GetFloat();
		}

		/// <summary>Adds a user-specified column to the report function defined by the explore function.</summary>
		public static void AddColumn(ATArray value, string name, float format, float textColor, float bkgndColor, float width, float barChart)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar(textColor), new ATVar(bkgndColor), new ATVar(width), new ATVar(barChart));
		}

		public static void AddColumn(ATArray value, string name, float format, float textColor, float bkgndColor, float width)
		{
			// These are the defaults passed on for omitted arguments: -1 for the colors and width,
			// and -1e10 for barChart.
			AddColumn(value, name, format, textColor, bkgndColor, width, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, float textColor, float bkgndColor)
		{
			AddColumn(value, name, format, textColor, bkgndColor, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, float textColor)
		{
			AddColumn(value, name, format, textColor, -1f, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format)
		{
			AddColumn(value, name, format, -1f, -1f, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name)
		{
			// The format passed when none is given is 1.2.
			AddColumn(value, name, 1.2f, -1f, -1f, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, Color textColor, Color bkgndColor, float width, float barChart)
		{
			// The Color overload casts to float the same way as the float overload, so both reach
			// the host in the same form.
			GarteNo.PlugIn.ABHost.CallFunction(FnAddColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar((float)textColor), new ATVar((float)bkgndColor), new ATVar(width), new ATVar(barChart));
		}

		public static void AddColumn(ATArray value, string name, float format, Color textColor, Color bkgndColor, float width)
		{
			AddColumn(value, name, format, textColor, bkgndColor, width, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, Color textColor, Color bkgndColor)
		{
			AddColumn(value, name, format, textColor, bkgndColor, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, Color textColor)
		{
			// A missing background is sent as Color.Default, unlike the float overloads, which
			// send -1.
			AddColumn(value, name, format, textColor, Color.Default, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, ATArray textColor, ATArray bkgndColor, float width, ATArray barChart)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar(textColor), new ATVar(bkgndColor), new ATVar(width), new ATVar(barChart));
		}

		public static void AddColumn(ATArray value, string name, float format, ATArray textColor, ATArray bkgndColor, float width, float barChart)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar(textColor), new ATVar(bkgndColor), new ATVar(width), new ATVar(barChart));
		}

		public static void AddColumn(ATArray value, string name, float format, ATArray textColor, ATArray bkgndColor, float width)
		{
			AddColumn(value, name, format, textColor, bkgndColor, width, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, ATArray textColor, ATArray bkgndColor)
		{
			AddColumn(value, name, format, textColor, bkgndColor, -1f, ATFloat.Null);
		}

		public static void AddColumn(ATArray value, string name, float format, ATArray textColor)
		{
			// A missing background array becomes an array filled with -1.
			AddColumn(value, name, format, textColor, new ATArray(-1f), -1f, ATFloat.Null);
		}


		/// <summary>Adds a user-specified summation or average (mean) row to the report window summary function defined by the explore function.</summary>
		public static void AddSummaryRows(SummaryRow flags, float format, params float[] columns)
		{
			// Twelve slots: flags, format, then exactly 10 column values.
			ATVar[] vars = new ATVar[12];

			vars[0] = new ATVar((float)flags);
			vars[1] = new ATVar(format);

			// More than 10 columns throws before any host call. The slots already filled are
			// discarded.
			if (columns.Length > 10)
				throw new ArgumentException("Only 10 columns can be passed to AddSummaryRows method.");

			for (int i = 0; i < columns.Length && i < 10; ++i)
				vars[i + 2] = new ATVar(columns[i]);

			// Unused column slots are padded with ATVar.Zero, so the host always receives 12
			// arguments.
			for (int i = columns.Length; i < 10; ++i)
				vars[i + 2] = ATVar.Zero;

			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, vars);
		}

		public static void AddSummaryRows(SummaryRow flags, float format)
		{
			// Format given and no columns: the 10 column slots are zeros.
			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, new ATVar((float)flags), new ATVar(format),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0));
		}

		public static void AddSummaryRows(SummaryRow flags)
		{
			// Only flags given: 11 zeros follow, so format is also sent as 0.
			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, new ATVar((float)flags),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0));
		}

		/// <summary>Adds a user-specified summation or average (mean) row to the report window summary function defined by the explore function.</summary>
		public static void AddSummaryRows(float flags, float format, params float[] columns)
		{
			ATVar[] vars = new ATVar[12];

			vars[0] = new ATVar(flags);
			vars[1] = new ATVar(format);

			if (columns.Length > 10)
				throw new ArgumentException("Only 10 columns can be passed to AddSummaryRows method.");

			for (int i = 0; i < columns.Length && i < 10; ++i)
				vars[i + 2] = new ATVar(columns[i]);

			for (int i = columns.Length; i < 10; ++i)
				vars[i + 2] = ATVar.Zero;

			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, vars);
		}

		public static void AddSummaryRows(float flags, float format)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, new ATVar(flags), new ATVar(format),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0));
		}

		public static void AddSummaryRows(float flags)
		{
			// Same layout as the SummaryRow overload: the format slot is 0.
			GarteNo.PlugIn.ABHost.CallFunction(FnAddSummaryRows, new ATVar(flags),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0),
				new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0), new ATVar(0));
		}

		/// <summary>Adds user specified static text to the report function defined by the explore function.</summary>
		public static void AddTextColumn(string value, string name, float format, Color textColor, Color bkgndColor, float width)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddTextColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar((float)textColor), new ATVar((float)bkgndColor), new ATVar(width));
		}

		public static void AddTextColumn(string value, string name, float format, Color textColor, Color bkgndColor)
		{
			AddTextColumn(value, name, format, textColor, bkgndColor, -1f);
		}

		public static void AddTextColumn(string value, string name, float format, Color textColor)
		{
			AddTextColumn(value, name, format, textColor, Color.Default, -1f);
		}

		public static void AddTextColumn(string value, string name, float format, ATArray textColor, ATArray bkgndColor, float width)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddTextColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar(textColor), new ATVar(bkgndColor), new ATVar(width));
		}

		public static void AddTextColumn(string value, string name, float format, ATArray textColor, ATArray bkgndColor)
		{
			AddTextColumn(value, name, format, textColor, bkgndColor, -1f);
		}

		public static void AddTextColumn(string value, string name, float format, ATArray textColor)
		{
			// A missing background array becomes an array of -1, as in AddColumn.
			AddTextColumn(value, name, format, textColor, new ATArray(-1f), -1f);
		}


		public static void AddTextColumn(string value, string name, float format, float textColor, float bkgndColor, float width)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddTextColumn, new ATVar(value), new ATVar(name), new ATVar(format), new ATVar(textColor), new ATVar(bkgndColor), new ATVar(width));
		}

		public static void AddTextColumn(string value, string name, float format, float textColor, float bkgndColor)
		{
			AddTextColumn(value, name, format, textColor, bkgndColor, -1f);
		}

		public static void AddTextColumn(string value, string name, float format, float textColor)
		{
			AddTextColumn(value, name, format, textColor, -1f, -1f);
		}

		public static void AddTextColumn(string value, string name, float format)
		{
			AddTextColumn(value, name, format, -1f, -1f, -1f);
		}

		public static void AddTextColumn(string value, string name)
		{
			// The default format is 1.2 and the colors and width are -1.
			AddTextColumn(value, name, 1.2f, -1f, -1f, -1f);
		}

		/// <summary>Defines primary and secondary sorting columns for the report function defined by the explore function.</summary>
		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5, float column6, float column7, float column8, float column9, float column10)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSetSortColumns, new ATVar(column1), new ATVar(column2), new ATVar(column3), new ATVar(column4), new ATVar(column5), new ATVar(column6), new ATVar(column7), new ATVar(column8), new ATVar(column9), new ATVar(column10));
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5, float column6, float column7, float column8, float column9)
		{
			// Missing sort columns are sent as 0, and the host always receives 10 arguments.
			SetSortColumns(column1, column2, column3, column4, column5, column6, column7, column8, column9, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5, float column6, float column7, float column8)
		{
			SetSortColumns(column1, column2, column3, column4, column5, column6, column7, column8, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5, float column6, float column7)
		{
			SetSortColumns(column1, column2, column3, column4, column5, column6, column7, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5, float column6)
		{
			SetSortColumns(column1, column2, column3, column4, column5, column6, 0f, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4, float column5)
		{
			SetSortColumns(column1, column2, column3, column4, column5, 0f, 0f, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3, float column4)
		{
			SetSortColumns(column1, column2, column3, column4, 0f, 0f, 0f, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2, float column3)
		{
			SetSortColumns(column1, column2, column3, 0f, 0f, 0f, 0f, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1, float column2)
		{
			SetSortColumns(column1, column2, 0f, 0f, 0f, 0f, 0f, 0f, 0f, 0f);
		}

		public static void SetSortColumns(float column1)
		{
			SetSortColumns(column1, 0, 0, 0, 0, 0, 0, 0, 0, 0);
		}

		public static void AddRankColumn()
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddRankColumn);
		}

		public static void AddRow(string text)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnAddRow, new ATVar(text));
		}

		public static string EncodeColor(Color color)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnEncodeColor, new ATVar((float)color)).GetString();
		}

		public static string EncodeColor(float color)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnEncodeColor, new ATVar(color)).GetString();
		}

		public static string EncodeColor()
		{
			// No color given sends Color.Default.
			return GarteNo.PlugIn.ABHost.CallFunction(FnEncodeColor, new ATVar(Color.Default)).GetString();
		}

		public static float GetPriceStyle()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetPriceStyle).GetFloat();
		}

		/// <summary>Creates line segment array.</summary>
		/// <param name="x0">X-axis coordinate of the first point.</param>
		/// <param name="y0">Y-axis coordinate of the first point.</param>
		/// <param name="x1">X-axis coordinate of the second point.</param>
		/// <param name="y1">Y-axis coordinate of the second point.</param>
		/// <param name="extend">Line extension mode.
		/// None,
		/// Beyond Second Point,
		/// Both Directions
		/// </param>
		/// <param name="useBarIndex">By default LineArray uses DateNum array to convert date portion of the date into floating point values.
		/// If you want Which is selected by default or applied by user to extend the line (so they are always the same).s X-coordinates 
		/// </param>
		/// <returns>Array that can be fed into individual charting functions to plot it.</returns>
		public static ATArray LineArray(float x0, float y0, float x1, float y1, ExtendLine extend, bool useBarIndex)
		{
			// The extend enum is cast to its float value before being sent.
			return GarteNo.PlugIn.ABHost.CallFunction(FnLineArray, new ATVar(x0), new ATVar(y0), new ATVar(x1), new ATVar(y1), new ATVar((float)extend), new ATVar(useBarIndex)).GetArray();
		}

		/// <summary>Creates line segment array.</summary>
		/// <param name="x0">X-axis coordinate of the first point.</param>
		/// <param name="y0">Y-axis coordinate of the first point.</param>
		/// <param name="x1">X-axis coordinate of the second point.</param>
		/// <param name="y1">Y-axis coordinate of the second point.</param>
		/// <param name="extend">Line extension mode.
		/// None,
		/// Beyond Second Point,
		/// Both Directions
		/// </param>
		/// <returns>Array that can be fed into individual charting functions to plot it.</returns>
		public static ATArray LineArray(float x0, float y0, float x1, float y1, ExtendLine extend)
		{
			return LineArray(x0, y0, x1, y1, extend, false);
		}

		/// <summary>Creates line segment array.</summary>
		/// <param name="x0">X-axis coordinate of the first point.</param>
		/// <param name="y0">Y-axis coordinate of the first point.</param>
		/// <param name="x1">X-axis coordinate of the second point.</param>
		/// <param name="y1">Y-axis coordinate of the second point.</param>
		/// <returns>Array that can be fed into individual charting functions to plot it.</returns>
		public static ATArray LineArray(float x0, float y0, float x1, float y1)
		{
			// The defaults are no extension and date-based X coordinates.
			return LineArray(x0, y0, x1, y1, ExtendLine.None, false);
		}


		/// <summary>Creates line segment array.</summary>
		/// <param name="x0">X-axis coordinate of the first point.</param>
		/// <param name="y0">Y-axis coordinate of the first point.</param>
		/// <param name="x1">X-axis coordinate of the second point.</param>
		/// <param name="y1">Y-axis coordinate of the second point.</param>
		/// <param name="extend">Line extension mode.
		/// None = 0,
		/// Beyond Second Point = 1,
		/// Both Directions = 2
		/// </param>
		/// <param name="useBarIndex">By default LineArray uses DateNum array to convert date portion of the date into floating point values.
		/// If you want Which is selected by default or applied by user to extend the line (so they are always the same).s X-coordinates 
		/// </param>
		/// <returns>Array that can be fed into individual charting functions to plot it.</returns>
		public static ATArray LineArray(float x0, float y0, float x1, float y1, float extend, bool useBarIndex)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnLineArray, new ATVar(x0), new ATVar(y0), new ATVar(x1), new ATVar(y1), new ATVar(extend), new ATVar(useBarIndex)).GetArray();
		}

		/// <summary>Creates line segment array.</summary>
		/// <param name="x0">X-axis coordinate of the first point.</param>
		/// <param name="y0">Y-axis coordinate of the first point.</param>
		/// <param name="x1">X-axis coordinate of the second point.</param>
		/// <param name="y1">Y-axis coordinate of the second point.</param>
		/// <param name="extend">Line extension mode.
		/// None = 0,
		/// Beyond Second Point = 1,
		/// Both Directions = 2
		/// </param>
		/// <returns>Array that can be fed into individual charting functions to plot it.</returns>
		public static ATArray LineArray(float x0, float y0, float x1, float y1, float extend)
		{
			return LineArray(x0, y0, x1, y1, extend, false);
		}

		public static void XYChartSetAxis(string chartName, string xAxisName, string yAxisName, float style)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnXYChartSetAxis, new ATVar(chartName), new ATVar(xAxisName), new ATVar(yAxisName), new ATVar(style));
		}

		public static void XYChartSetAxis(string chartName, string xAxisName, string yAxisName)
		{
			// The style defaults to 0.
			GarteNo.PlugIn.ABHost.CallFunction(FnXYChartSetAxis, new ATVar(chartName), new ATVar(xAxisName), new ATVar(yAxisName), new ATVar(0));
		}

		public static float XYChartAddPoint(string chartName, string text, float x, float y, float color, float lineColor)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnXYChartAddPoint, new ATVar(chartName), new ATVar(text), new ATVar(x), new ATVar(y), new ATVar(color), new ATVar(lineColor)).GetFloat();
		}

		public static float XYChartAddPoint(string chartName, string text, float x, float y, Color color, Color lineColor)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnXYChartAddPoint, new ATVar(chartName), new ATVar(text), new ATVar(x), new ATVar(y), new ATVar(color), new ATVar(lineColor)).GetFloat();
		}

		public static float XYChartAddPoint(string chartName, string text, float x, float y, float color)
		{
			// A missing line color is sent as Color.Default.
			return GarteNo.PlugIn.ABHost.CallFunction(FnXYChartAddPoint, new ATVar(chartName), new ATVar(text), new ATVar(x), new ATVar(y), new ATVar(color), new ATVar(Color.Default)).GetFloat();
		}

		public static float XYChartAddPoint(string chartName, string text, float x, float y, Color color)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnXYChartAddPoint, new ATVar(chartName), new ATVar(text), new ATVar(x), new ATVar(y), new ATVar(color), new ATVar(Color.Default)).GetFloat();
		}

		/// <summary>Enables (if set to 1) or disables (if set to 0) the output of the code to the text descriptions of the various functions like "Explanation", "Plot" and so on.</summary>
		/// <param name="value">When ‘1’ outputting text is enabled, if ‘0’ it is disabled.</param>
		/// <remarks>
		/// In order to facilitate plugin development, in version 5.25 GarteNo exports additional defintions for _SECTION_BEGIN( "name" [, sheetNum = null ]) macro. 
		/// This macro operates as before when sheetNum is not defined. 
		/// If sheetNum is defined, it creates dynamic/empty section in column #sheetNum, which can be manually (in AFL) or automatically added to any custom sheet from the plugin. 
		/// The content of this section is outputed to the sheet depending on section visibility conditions. 
		/// It allows you to create completely dynamic report sections that appear when plugin needs and disappear when sheet is restored as the plugin does not fill them with any content. 
		/// The only downside of this approach is that you need to organize AFL code so that regardless of the section visibility conditions the same outputs are called. 
		/// Because to output something to a custom sheet from a plugin you call EnableTextOutput() first followed by Plot() etc. calls which are searching for a current section and adding an item to it preserving any AFL that is not executed because of plugin-specific condition.
		/// </remarks>
		public static void EnableTextOutput(float value)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnEnableTextOutput, new ATVar(value));
		}

		/// <summary>Gets current content of the clipboard as text.</summary>
		/// <returns>Text stored in the clipboard.</returns>
		public static string ClipboardGet()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnClipboardGet).GetString();
		}

		/// <summary>Replaces a current content of the clipboard with given text.</summary>
		public static float ClipboardSet(string text)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnClipboardSet, new ATVar(text)).GetFloat();
		}

		/// <summary>You can use this function instead of IIf which means that if value is true (1) return true part otherwise (0) return the false part</summary>
		public static string WriteIf(bool value, string trueValue, string falseValue)
		{
			// Evaluated locally with no host call.
			if (value)
				return trueValue;
			else
				return falseValue;
		}

		public static string WriteIf(float value, string trueValue, string falseValue)
		{
			// A float condition follows ATFloat.IsTrue locally. Only the array overload goes to
			// the host.
			if (ATFloat.IsTrue(value))
				return trueValue;
			else
				return falseValue;
		}

		public static string WriteIf(ATArray value, string trueValue, string falseValue)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnWriteIf, new ATVar(value), new ATVar(trueValue), new ATVar(falseValue)).GetString();
		}

		/// <summary>Gets a name of the current section.</summary>
		/// <returns>Name of the current section.</returns>
		/// <remarks>Obsolete. Use members of ExploreVisitor and StudyVisitor classes instead.</remarks>
		public static string SectionName()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnSectionName).GetString();
		}

		public static void SectionBegin(string section)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSectionBegin, new ATVar(section));
		}

		public static void SectionEnd()
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnSectionEnd);
		}

		/// <summary>Returns the value specified as a second parameter in optimize function call.</summary>
		/// <returns>Default section name.</returns>
		/// <remarks>Obsolete. Use members of ExploreVisitor and StudyVisitor classes instead.</remarks>
		public static string DefaultName()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnDefaultName).GetString();
		}

		/// <summary>Returns a string made by concatenating all parameter live values with delimiter specified via _PARAM_LIST_DELIMITER.</summary>
		/// <returns>String with live parameter values.</returns>
		public static string ParamValues()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnParamValues).GetString();
		}

		/// <summary>Provides output to the runtime errors window.</summary>
		/// <param name="message">Error to be placed into runtime errors window.</param>
		public static void Error(string message)
		{
			GarteNo.PlugIn.ABHost.CallFunction(FnError, new ATVar(message));
		}

		public static string GetFormulaPath()
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnGetFormulaPath).GetString();
		}

		/// <summary>Returns the number of null (INF, NaN) values in an array bounded by ParamLive startbar and endbar values.</summary>
		/// <param name="array">Array to calulate the number of null values for.</param>
		/// <param name="mode">
		/// Can be NullCount.MainSigNull or NullCount.BuySell depending on better considered as main or buy/sell signal array.
		/// 
		/// mode specifies Exploration Mode. NullCount(sig, MainSigNull) - default Explore mode (column 2 -Trading Interval) or NullCount(sig) 
		/// is equivalent to NullCount(sig, BuySell) - alternative Explore mode (column 3 - Late Exits).
		/// 
		/// Choose Main or BuySell basing on how you utilize the exploration. Along with the array is being passed to the Status("action") 
		/// function. Whatever Status("action") returns (Action.Portfolio or Signal.Plot or Action.XYPlot) takes the affect: MainSigNull for 
		/// Action.Plot or Action.XYPlot, BuySell vice versa.
		/// </param>
		/// <returns>The number of null values in an array (the number of first values filled with Nulls) in the range of visible test bars.</returns>
		/// <remarks>SparseCompress and SparseExpand aren't available in this overload.</remarks>
		public static float NullCount(ATArray array, float mode)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnNullCount, new ATVar(array), new ATVar(mode)).GetFloat();
		}

		public static float NullCount(ATArray array)
		{
			// The mode defaults to 1.
			return GarteNo.PlugIn.ABHost.CallFunction(FnNullCount, new ATVar(array), new ATVar(1)).GetFloat();
		}

		/// <summary>This function creates a compressed version of the data array with extra (X) values.</summary>
		/// <param name="sparse">Array which Nulls will be considered as X in it's counterpart.</param>
		/// <param name="data">Array which values are going to be compressed.</param>
		/// <returns>Floating point array of values and nulls created depending on the arguments specified. The count of non-null values is ephemeral for multi-symbol backtesting.</returns>
		public static ATArray SparseCompress(ATArray sparse, ATArray data)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnSparseCompress, new ATVar(sparse), new ATVar(data)).GetArray();
		}

		/// <summary>This function performs reverse operation to the SparseCompress.</summary>
		/// <param name="sparse">Array which Nulls will be considered as X in it's counterpart.</param>
		/// <param name="data">Array which values are going to be expanded.</param>
		/// <returns>Floating point array of values created depending on the arguments specified. The count of null values is ephemeral for multi-symbol backtesting.</returns>
		public static ATArray SparseExpand(ATArray sparse, ATArray data)
		{
			return GarteNo.PlugIn.ABHost.CallFunction(FnSparseExpand, new ATVar(sparse), new ATVar(data)).GetArray();
		}

		#endregion
	}
}

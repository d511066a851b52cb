/*
 * Exposes host formula functions as typed static C# methods. Each method packs its arguments into
 * ATVar values and passes them to ABHost.CallFunction together with a prebuilt uppercase
 * function-name byte array. It then reads the returned ATVar back with GetFloat, GetArray,
 * GetString or GetObject. Shorter overloads fill omitted trailing arguments with fixed defaults
 * and turn enums, bools and scalars into the float or ATArray forms the host call receives, so
 * every host-calling overload of one function sends the same number of arguments in the same
 * order. A few Iif overloads choose their result locally without any host call, and the class also
 * publishes option-name strings and backtest float constants for formula code.
 */
using System;
using System.Windows.Forms;
using GarteNo.PlugIn;

namespace GarteNo
{
	/// <summary>
	/// Marks every method here as step-through for the debugger, so stepping from formula code
	/// passes over these thin wrappers instead of entering each one.
	/// </summary>
	[System.Diagnostics.DebuggerStepThrough]
	public static class AFTools
	{
		#region CONSTANTS
		// backtest constants
		public const float SigScaleIn = 99998f;
		public const float SigScaleOut = 99999f;
		public const float ScoreExitAll = 1000000000000f;
		public const float ScoreNoRotate = 100000000000f;

		#region SETTING OPTION CONSTANTS
		/// <summary>
		/// Option-name strings whose values equal their own identifiers. Passing one of these as
		/// the option argument of SetOption or GetOption instead of a literal lets the compiler
		/// catch a misspelled name.
		/// </summary>
		public const string NoDefaultColumns = "NoDefaultColumns";
		public const string InitialEquity = "InitialEquity";
		public const string AllowSameBarExit = "AllowSameBarExit";
		public const string ActivateStopsImmediately = "ActivateStopsImmediately";
		public const string AllowPositionShrinking = "AllowPositionShrinking";
		public const string FuturesMode = "FuturesMode";
		public const string InterestRate = "InterestRate";
		public const string MaxOpenPositions = "MaxOpenPositions";
		public const string WorstRankHeld = "WorstRankHeld";
		public const string MinShares = "MinShares";
		public const string MinPosValue = "MinPosValue";
		public const string PriceBoundChecking = "PriceBoundChecking";
		public const string CommissionMode = "CommissionMode";
		public const string CommissionAmount = "CommissionAmount";
		public const string AccountMargin = "AccountMargin";
		public const string ReverseSignalForcesExit = "ReverseSignalForcesExit";
		public const string UsePrevBarEquityForPosSizing = "UsePrevBarEquityForPosSizing";
		public const string PortfolioReportMode = "PortfolioReportMode";
		public const string UseCustomBacktestProc = "UseCustomBacktestProc";
		public const string EveryBarNullCheck = "EveryBarNullCheck";
		public const string HoldMinBars = "HoldMinBars";
		public const string EarlyExitBars = "EarlyExitBars";
		public const string EarlyExitFee = "EarlyExitFee";
		public const string HoldMinDays = "HoldMinDays";
		public const string EarlyExitDays = "EarlyExitDays";
		public const string DisableRuinStop = "DisableRuinStop";
		public const string GenerateReport = "GenerateReport";
		public const string SeparateLongShortRank = "SeparateLongShortRank";
		public const string MaxOpenLong = "MaxOpenLong";
		public const string MaxOpenShort = "MaxOpenShort";
		public const string RefreshWhenCompleted = "RefreshWhenCompleted";
		public const string RequireDeclarations = "RequireDeclarations";
		public const string ExtraColumnsLocation = "ExtraColumnsLocation";
		public const string SettlementDelay = "SettlementDelay";
		public const string StaticVarAutoSave = "StaticVarAutoSave";
		#endregion

		#endregion

		#region byte[] CONSTANTS - AFL OPERATORS
		/// <summary>
		/// Each function name is converted by ABHost.StringToByteArray once, when the static class
		/// is initialized. Every wrapper call then reuses the same byte array as the function
		/// identifier instead of converting the name on each call.
		/// </summary>
		private static readonly byte[] FnParam = ABHost.StringToByteArray( "PARAM" );
		private static readonly byte[] FnParamColor = ABHost.StringToByteArray( "PARAMCOLOR" );
		private static readonly byte[] FnParamDate = ABHost.StringToByteArray( "PARAMDATE" );
		private static readonly byte[] FnParamField = ABHost.StringToByteArray( "PARAMFIELD" );
		private static readonly byte[] FnParamList = ABHost.StringToByteArray( "PARAMLIST" );
		private static readonly byte[] FnParamStr = ABHost.StringToByteArray( "PARAMSTR" );
		private static readonly byte[] FnParamStyle = ABHost.StringToByteArray( "PARAMSTYLE" );
		private static readonly byte[] FnParamTime = ABHost.StringToByteArray( "PARAMTIME" );
		private static readonly byte[] FnParamToggle = ABHost.StringToByteArray( "PARAMTOGGLE" );
		private static readonly byte[] FnParamTrigger = ABHost.StringToByteArray( "PARAMTRIGGER" );
		private static readonly byte[] FnBarsSince = ABHost.StringToByteArray( "BARSSINCE" );
		private static readonly byte[] FnCross = ABHost.StringToByteArray( "CROSS" );
		private static readonly byte[] FnEnableRotationalTrading = ABHost.StringToByteArray( "ENABLEROTATIONALTRADING" );
		private static readonly byte[] FnExRem = ABHost.StringToByteArray( "EXREM" );
		private static readonly byte[] FnExRemSpan = ABHost.StringToByteArray( "EXREMSPAN" );
		private static readonly byte[] FnFlip = ABHost.StringToByteArray( "FLIP" );
		private static readonly byte[] FnHold = ABHost.StringToByteArray( "HOLD" );
		private static readonly byte[] FnIif = ABHost.StringToByteArray( "IIF" );
		private static readonly byte[] FnLastValue = ABHost.StringToByteArray( "LASTVALUE" );
		private static readonly byte[] FnRef = ABHost.StringToByteArray( "REF" );
		private static readonly byte[] FnGetBacktesterObject = ABHost.StringToByteArray( "GETBACKTESTEROBJECT" );
		private static readonly byte[] FnGetTradingInterface = ABHost.StringToByteArray( "GETTRADINGINTERFACE" );
		private static readonly byte[] FnGetOption = ABHost.StringToByteArray( "GETOPTION" );
		private static readonly byte[] FnOptimize = ABHost.StringToByteArray( "OPTIMIZE" );
		private static readonly byte[] FnOptimizerSetEngine = ABHost.StringToByteArray( "OPTIMIZERSETENGINE" );
		private static readonly byte[] FnOptimizerSetOption = ABHost.StringToByteArray( "OPTIMIZERSETOPTION" );
		private static readonly byte[] FnSetBacktestMode = ABHost.StringToByteArray( "SETBACKTESTMODE" );
		private static readonly byte[] FnSetCustomBacktestProc = ABHost.StringToByteArray( "SETCUSTOMBACKTESTPROC" );
		private static readonly byte[] FnSetFormulaName = ABHost.StringToByteArray( "SETFORMULANAME" );
		private static readonly byte[] FnSetOption = ABHost.StringToByteArray( "SETOPTION" );
		private static readonly byte[] FnSetPositionSize = ABHost.StringToByteArray( "SETPOSITIONSIZE" );
		private static readonly byte[] FnSetTradeDelays = ABHost.StringToByteArray( "SETTRADEDELAYS" );
		private static readonly byte[] FnValueWhen = ABHost.StringToByteArray( "VALUEWHEN" );
		private static readonly byte[] FnAlertIf = ABHost.StringToByteArray( "ALERTIF" );
		private static readonly byte[] FnApplyStop = ABHost.StringToByteArray( "APPLYSTOP" );
		private static readonly byte[] FnEquity = ABHost.StringToByteArray( "EQUITY" );
		private static readonly byte[] FnCreateStaticObject = ABHost.StringToByteArray( "CREATESTATICOBJECT" );
		private static readonly byte[] FnSendEmail = ABHost.StringToByteArray( "SENDEMAIL" );
		private static readonly byte[] FnReverse = ABHost.StringToByteArray( "REVERSE" );
		private static readonly byte[] FnSort = ABHost.StringToByteArray( "SORT" );
		private static readonly byte[] FnSetStopPrecedence = ABHost.StringToByteArray( "SETSTOPPRECEDENCE" );
		#endregion

		/// <summary>
		/// Full form that all shorter Param overloads forward to. The six values reach the host in
		/// this fixed positional order, and the host's answer is read back as a single float.
		/// </summary>
		public static float Param( string name, float defaultValue, float min, float max, float step, float sectionIncrement ) 
		{					
			ATVar ret = ABHost.CallFunction( FnParam , 
				new ATVar( name ), new ATVar( defaultValue ), new ATVar( min ), new ATVar( max ), new ATVar( step ), new ATVar( sectionIncrement ) );
			
			return ret.GetFloat();
		}

		/// <summary>
		/// Leaves out sectionIncrement, which is forwarded as 0.
		/// </summary>
		public static float Param( string name, float defaultValue, float min, float max, float step ) 
		{
			return Param( name, defaultValue, min, max, step, 0 );
		}

		/// <summary>
		/// Adds a step of 1 and an increment of 0; for example Param("p", 5, 1, 20) becomes
		/// Param("p", 5, 1, 20, 1, 0).
		/// </summary>
		public static float Param( string name, float defaultValue, float min, float max ) 
		{
			return Param( name, defaultValue, min, max, 1, 0 );
		}

		/// <summary>
		/// Adds a maximum of 100, step 1 and increment 0; for example Param("p", 5, 2) becomes
		/// Param("p", 5, 2, 100, 1, 0).
		/// </summary>
		public static float Param( string name, float defaultValue, float min ) 
		{
			return Param( name, defaultValue, min, 100, 1, 0 );
		}

		/// <summary>
		/// Uses the range 0 to 100 with step 1; for example Param("p", 5) becomes Param("p", 5, 0,
		/// 100, 1, 0).
		/// </summary>
		public static float Param( string name, float defaultValue ) 
		{
			return Param( name, defaultValue, 0, 100, 1, 0 );
		}

		/// <summary>
		/// Passes the default color as a plain number and returns the host's chosen color as a
		/// float.
		/// </summary>
		public static float ParamColor( string name, float defColor ) 
		{			
			ATVar ret = ABHost.CallFunction( FnParamColor , 
				new ATVar( name ), new ATVar( defColor ) );
			
			return ret.GetFloat();
		}

		/// <summary>
		/// Casts the Color argument to float, so the host receives exactly what the float overload
		/// would send for the same numeric value.
		/// </summary>
		public static float ParamColor( string name, Color defColor ) 
		{			
			ATVar ret = ABHost.CallFunction( FnParamColor , 
				new ATVar( name ), new ATVar( (float) defColor ) );
			
			return ret.GetFloat();
		}

		public static float ParamDate( string name, string date ) 
		{			
			// The third argument is always sent as 0; the date string and name are forwarded as
			// given.
			ATVar ret = ABHost.CallFunction( FnParamDate, new ATVar( name ), new ATVar( date ), new ATVar( 0f ) );
			
			return ret.GetFloat();
		}

		// PARAMFIELD( name [, 0..3 ] )
		/**
		 * field = 0: Open
		 * field = 1: High
		 * field = 2: Low
		 * field = 3: Close
		 */
		public static ATArray ParamField( string name, float field ) 
		{			
			// The field number is forwarded unchecked, so any value outside 0..3 reaches the host
			// as is; the result is read as an array.
			ATVar ret = ABHost.CallFunction( FnParamField , new ATVar( name ), new ATVar( field ) );
			
			return ret.GetArray();
		}

		public static ATArray ParamField( string name ) 
		{			
			// Equivalent to ParamField(name, 3f), since the second argument is fixed here.
			ATVar ret = ABHost.CallFunction( FnParamField , new ATVar( name ), new ATVar( 3f /* Field.Close */ ) );
			
			return ret.GetArray();
		}

		public static string ParamList( string name, string values, int defaultValue ) 
		{	
			// The default index is built from an int, while the two-argument overload below sends
			// 0 as a float; the host's choice is read back as a string.
			ATVar ret = ABHost.CallFunction( FnParamList, 
				new ATVar( name ), new ATVar( values ), new ATVar( defaultValue ) );
			
			return ret.GetString();
		}

		public static string ParamList( string name, string values ) 
		{	
			// Defaults the selected index to 0.
			ATVar ret = ABHost.CallFunction( FnParamList, 
				new ATVar( name ), new ATVar( values ), new ATVar( 0f ) );
			
			return ret.GetString();
		}

		public static string ParamStr( string name, string defValues ) 
		{	
			// Name and default text go to the host as strings, and the result is read as a string.
			ATVar ret = ABHost.CallFunction( FnParamStr, new ATVar( name ), new ATVar( defValues ) );
			return ret.GetString();
		}


		public static float ParamStyle( string name, float defStyle, float mask ) 
		{			
			// Full form with an explicit mask; the host's style value is read back as a float.
			ATVar ret = ABHost.CallFunction( FnParamStyle, new ATVar( name ), new ATVar( defStyle ), new ATVar( mask ) );
			
			return ret.GetFloat();
		}

		public static float ParamStyle( string name, float defStyle ) 
		{			
			// Fills the mask with the fixed value 39204, the same mask used by the other
			// ParamStyle overloads that omit it.
			ATVar ret = ABHost.CallFunction( FnParamStyle, new ATVar( name ), new ATVar( defStyle ), new ATVar( 39204f ) );
			
			return ret.GetFloat();
		}

		public static float ParamStyle( string name ) 
		{			
			// Sends a default style of 1 together with the fixed mask 39204.
			ATVar ret = ABHost.CallFunction( FnParamStyle , new ATVar( name ), new ATVar( 1f ), new ATVar( 39204f ) );
			
			return ret.GetFloat();
		}

		public static float ParamStyle( string name, Style defStyle, StyleMask mask ) 
		{			
			// Both enum arguments are cast to float, so the host sees the same values as the float
			// overload with equal numbers.
			ATVar ret = ABHost.CallFunction( FnParamStyle, new ATVar( name ), new ATVar( (float) defStyle ), new ATVar( (float) mask ) );
			
			return ret.GetFloat();
		}

		public static float ParamStyle( string name, Style defStyle ) 
		{			
			// The Style enum is cast to float and the mask is again the fixed 39204.
			ATVar ret = ABHost.CallFunction( FnParamStyle, new ATVar( name ), new ATVar( (float) defStyle ), 
				new ATVar( 39204f ) );
			
			return ret.GetFloat();
		}

		public static float ParamTime( string name, string time ) 
		{			
			// As with ParamDate, the third argument is always 0; the result is read as a float.
			ATVar ret = ABHost.CallFunction( FnParamTime, new ATVar( name ), new ATVar( time ), new ATVar( 0f ) );
			
			return ret.GetFloat();
		}

		public static float ParamToggle( string name, string values, int defaultValue ) 
		{	
			// Toggle state comes back as a float rather than a bool, so callers test it
			// numerically.
			ATVar ret = ABHost.CallFunction( FnParamToggle, 
				new ATVar( name ), new ATVar( values ), new ATVar( defaultValue ) );
			
			return ret.GetFloat();
		}

		public static float ParamToggle( string name, string values ) 
		{	
			// Defaults the toggle to its first state, index 0.
			ATVar ret = ABHost.CallFunction( FnParamToggle, 
				new ATVar( name ), new ATVar( values ), new ATVar( 0f ) );
			
			return ret.GetFloat();
		}
		public static float ParamTrigger(string name, string buttonText)
		{
			// Takes only a name and button text, with no default value; the returned float is read
			// directly.
			ATVar ret = ABHost.CallFunction(FnParamTrigger, new ATVar(name), new ATVar(buttonText));

			return ret.GetFloat();
		}
		public static ATArray BarsSince( ATArray array ) 
		{
			// Forwards one array and returns the host-computed array.
			ATVar ret = ABHost.CallFunction( FnBarsSince, new ATVar( array ) );
			
			return ret.GetArray();
		}

		public static ATArray Cross( ATArray array1, ATArray array2 ) 
		{
			// Both operands are arrays, and their order is kept, since swapping them changes which
			// one is crossing the other.
			ATVar ret = ABHost.CallFunction( FnCross, new ATVar( array1 ), new ATVar( array2 ) );

			return ret.GetArray();
		}

		public static ATArray Cross( float value, ATArray array )
		{
			// Wraps the scalar in new ATArray(value) so the host always receives two arrays; the
			// scalar stays the first operand, matching the call order.
			ATVar ret = ABHost.CallFunction( FnCross, new ATVar( new ATArray( value ) ), new ATVar( array ) );
			
			return ret.GetArray();
		}

		public static ATArray Cross( ATArray array, float value )
		{
			// Mirror of the previous overload with the scalar as the second operand, again wrapped
			// into an ATArray.
			ATVar ret = ABHost.CallFunction( FnCross, new ATVar( array ), new ATVar( new ATArray( value ) ) );
			
			return ret.GetArray();
		}

		public static void EnableRotationalTrading() 
		{
			// Takes no arguments and ignores the host's return value.
			ABHost.CallFunction( FnEnableRotationalTrading );
		}

		//  ** EXREM( array1, array2 ) **
		public static ATArray ExRem( ATArray array1, ATArray array2 ) 
		{
			// Both arrays are forwarded in order and the host result is read as an array.
			ATVar ret = ABHost.CallFunction( FnExRem , new ATVar( array1 ), new ATVar( array2 ) );
			return ret.GetArray();
		}

		//  ** EXREMSPAN( bool expression, int span ) **
		public static ATArray ExRemSpan( ATArray array, float period ) 
		{
			// The span is sent as a scalar float, not wrapped into an array.
			ATVar ret = ABHost.CallFunction( FnExRemSpan , new ATVar( array ), new ATVar( period ) );
			return ret.GetArray();
		}

		// FLIP( bool_exp1, bool_exp2 ) 
		public static ATArray Flip( ATArray array1, ATArray array2 ) 
		{
			// Arguments keep their order, so the first array sets and the second resets in the
			// host's evaluation of the two.
			ATVar ret = ABHost.CallFunction( FnFlip, new ATVar( array1 ), new ATVar( array2 ) );
			return ret.GetArray();
		}

		// ** HOLD( boolexpression, Holdperiod ) **
		public static ATArray Hold( ATArray array, float period ) 
		{
			// The hold period travels as a scalar float alongside the array.
			ATVar ret = ABHost.CallFunction( FnHold , new ATVar( array ), new ATVar( period ) );
			return ret.GetArray();
		}

        /// <summary>
        /// With a scalar condition and two branches of one type, ATFloat.IsTrue picks a branch
        /// locally. The chosen argument is returned as passed, with no host call and no per-bar
        /// selection.
        /// </summary>
        public static ATArray Iif(float condition, ATArray trueValue, ATArray falseValue)
        {
            if (ATFloat.IsTrue(condition)) return trueValue;
            else return falseValue;
        }

        /// <summary>
        /// Scalar-only case, decided locally by ATFloat.IsTrue; for example Iif(1, 10, 20) returns
        /// 10 if IsTrue treats 1 as true.
        /// </summary>
        public static float Iif(float condition, float trueValue, float falseValue)
        {
            if (ATFloat.IsTrue(condition)) return trueValue;
            else return falseValue;
        }

        /// <summary>
        /// Shape branches chosen locally in the same way, with no host call.
        /// </summary>
        public static Shape Iif(float condition, Shape trueValue, Shape falseValue)
        {
            if (ATFloat.IsTrue(condition)) return trueValue;
            else return falseValue;
        }

        /// <summary>
        /// Color branches chosen locally in the same way, with no host call.
        /// </summary>
        public static Color Iif(float condition, Color trueValue, Color falseValue)
        {
            if (ATFloat.IsTrue(condition)) return trueValue;
            else return falseValue;
        }

		/// <summary>
		/// Mixed branch types (array and float) cannot be returned as one C# type here, so the call
		/// goes to the host and the result is read as an array.
		/// </summary>
		public static ATArray Iif( float condition, ATArray trueValue, float falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		/// <summary>
		/// Same host path as the previous overload with the scalar and array branches in swapped
		/// positions.
		/// </summary>
		public static ATArray Iif( float condition, float trueValue, ATArray falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( float condition, Shape trueValue, ATArray falseValue ) 
		{
			// A Shape branch mixed with an array branch is sent to the host, which returns an
			// array.
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( float condition, ATArray trueValue, Shape falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( float condition, Color trueValue, ATArray falseValue ) 
		{
			// A Color branch mixed with an array branch is likewise resolved by the host into an
			// array.
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( float condition, ATArray trueValue, Color falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

        public static ATArray Iif(ATArray condition, ATArray trueValue, ATArray falseValue)
        {
            // An array condition can differ bar by bar, so selection is always delegated to the
            // host, whatever the branch types.
            ATVar ret = ABHost.CallFunction(FnIif, new ATVar(condition), new ATVar(trueValue), new ATVar(falseValue));
            return ret.GetArray();
        }

		public static ATArray Iif( ATArray condition, ATArray trueValue, float falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( ATArray condition, float trueValue, ATArray falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( ATArray condition, float trueValue, float falseValue ) 
		{
			// Even with two scalar branches, an array condition yields an array result from the
			// host.
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

        public static ATArray Iif(ATArray condition, Shape trueValue, Shape falseValue)
        {
            // Array condition with Shape branches; the host builds the per-bar array of chosen
            // shapes.
            ATVar ret = ABHost.CallFunction(FnIif, new ATVar(condition), new ATVar(trueValue), new ATVar(falseValue));
            return ret.GetArray();
        }

		public static ATArray Iif( ATArray condition, Shape trueValue, ATArray falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( ATArray condition, ATArray trueValue, Shape falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

        public static ATArray Iif(ATArray condition, Color trueValue, Color falseValue)
        {
            // Array condition with Color branches; the host returns an array of chosen colors.
            ATVar ret = ABHost.CallFunction(FnIif, new ATVar(condition), new ATVar(trueValue), new ATVar(falseValue));
            return ret.GetArray();
        }

		public static ATArray Iif( ATArray condition, Color trueValue, ATArray falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		public static ATArray Iif( ATArray condition, ATArray trueValue, Color falseValue ) 
		{
			ATVar ret = ABHost.CallFunction( FnIif , new ATVar( condition ), new ATVar( trueValue ), new ATVar( falseValue ) );
			return ret.GetArray();
		}

		//  ** LastValue( ArrayValues, bool LastMode ) **
		public static float LastValue( ATArray array, float lastMode ) 
		{
			// The mode is forwarded as a float and the host's single value is read back.
			ATVar ret = ABHost.CallFunction( FnLastValue , new ATVar( array ), new ATVar( lastMode ) );
			return ret.GetFloat();
		}

		public static float LastValue( ATArray array ) 
		{
			// Defaults the mode to 1.
			ATVar ret = ABHost.CallFunction( FnLastValue , new ATVar( array ), new ATVar( 1f ) );
			return ret.GetFloat();
		}

		public static float LastValue( ATArray array, bool lastMode ) 
		{
			// Maps the bool to 1f or 0f, so LastValue(a, true) sends the same arguments as
			// LastValue(a).
			ATVar ret = ABHost.CallFunction( FnLastValue, new ATVar( array ), new ATVar( lastMode ? 1f : 0f ) );
			return ret.GetFloat();
		}

		// ARRAY REF( ARRAY array, PERIOD )
		public static ATArray Ref( ATArray array, float nth ) 
		{
			// The offset is a single scalar applied to every bar.
			ATVar ret = ABHost.CallFunction( FnRef , new ATVar( array ), new ATVar( nth ) );
			return ret.GetArray();
		}

		public static ATArray Ref( ATArray array, ATArray nth ) 
		{
			// The offset is an array, so each bar can use its own offset.
			ATVar ret = ABHost.CallFunction( FnRef , new ATVar( array ), new ATVar( nth ) );
			return ret.GetArray();
		}

		public static Backtester GetBacktesterObject() 
		{
			// The host's raw object is checked first, and null is returned when there is none.
			// Otherwise a new Backtester wrapper is created on every call, so two calls give two
			// distinct wrappers.
			object backtester = ABHost.CallFunction( FnGetBacktesterObject ).GetObject();
			if ( backtester == null )
				return null;
			return new Backtester( backtester );
		}

        public static object GetTradingInterface(string name)
        {
            // Returns the host object unwrapped and untyped; callers must cast it themselves.
            ATVar ret = ABHost.CallFunction(FnGetTradingInterface, new ATVar(name));
            return ret.GetObject();
        }

        public static float GetOption(string option)
        {
            // The option name, for example one of the string constants above, is sent as a string
            // and its value comes back as a float.
            ATVar ret = ABHost.CallFunction(FnGetOption, new ATVar(option));

            return ret.GetFloat();
        }

        public static float Optimize(string description, float defaultValue, float min, float max, float step)
        {
            // All five values are forwarded in order; the float returned is the value the host
            // supplies for this run.
            ATVar ret = ABHost.CallFunction(FnOptimize, new ATVar(description), 
                new ATVar(defaultValue), new ATVar(min), new ATVar(max), new ATVar(step));

            return ret.GetFloat();
        }

        public static void OptimizerSetEngine(string engineName)
        {
            // Engine name goes to the host as a string; no result is read.
            ABHost.CallFunction(FnOptimizerSetEngine, new ATVar(engineName));
        }

        public static void OptimizerSetOption(string option, float value)
        {
            // Option name and numeric value are forwarded; no result is read.
            ABHost.CallFunction(FnOptimizerSetOption, new ATVar(option), new ATVar(value));
        }

        public static void SetBacktestMode(BacktestMode mode)
        {
            // Casts the enum to float, so this and the float overload send identical arguments for
            // equal numeric values.
            ABHost.CallFunction(FnSetBacktestMode, new ATVar((float)mode));
        }

        public static void SetBacktestMode(float mode)
        {
            ABHost.CallFunction(FnSetBacktestMode, new ATVar(mode));
        }

        public static void SetCustomBacktestProc(string filename, bool enable)
        {
            // The bool is mapped to 1f or 0f before it is sent.
            ABHost.CallFunction(FnSetCustomBacktestProc, new ATVar(filename), new ATVar(enable ? 1f : 0f));
        }

        public static void SetCustomBacktestProc(string filename)
        {
            // Always sends 1, the same as passing enable = true.
            ABHost.CallFunction(FnSetCustomBacktestProc, new ATVar(filename), new ATVar(1f));
        }

        public static void SetFormulaName(string formulaName)
        {
            ABHost.CallFunction(FnSetFormulaName, new ATVar( formulaName));
        }

        public static void SetOption(string field, float value)
        {
            // Pairs with the option-name constants above; both values are forwarded and nothing is
            // read back.
            ABHost.CallFunction(FnSetOption, new ATVar( field), new ATVar( value) );
        }

		// ** SetPositionSize( size, sizetype ) **
		public static ATArray SetPositionSize( ATArray size, ATArray method ) 
		{
			// Both size and method are arrays, so either can vary per bar; every overload of this
			// function sends two arrays.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( size ), new ATVar( method ) );
			return ret.GetArray();
		}

		public static ATArray SetPositionSize( ATArray size, float method ) 
		{
			// Unlike most scalar arguments in this class, the method is wrapped into an ATArray
			// rather than sent as a plain float, keeping both arguments in array form.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( size ), new ATVar( new ATArray( method ) ) );
			return ret.GetArray();
		}

		public static ATArray SetPositionSize( ATArray size, PosSizing method ) 
		{
			// The PosSizing enum is cast to float and then wrapped into an ATArray.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( size ), new ATVar( new ATArray( (float) method ) ) );
			return ret.GetArray();
		}

		public static ATArray SetPositionSize( float size, ATArray method ) 
		{
			// A scalar size is wrapped into an ATArray to keep the array form.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( new ATArray( size ) ), new ATVar( method ) );
			return ret.GetArray();
		}

		public static ATArray SetPositionSize( float size, float method ) 
		{
			// Both scalars are wrapped, so the host still receives two arrays.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( new ATArray( size ) ), new ATVar( new ATArray( method ) ) );
			return ret.GetArray();
		}

		public static ATArray SetPositionSize( float size, PosSizing method ) 
		{
			// Scalar size and enum method are both converted to arrays before the call.
			ATVar ret = ABHost.CallFunction( FnSetPositionSize , new ATVar( new ATArray( size ) ), new ATVar( new ATArray( (float) method ) ) );
			return ret.GetArray();
		}

		public static void SetTradeDelays( float buyDelay, float sellDelay, float shortDelay, float coverDelay ) 
		{
			// The order of the four delays is fixed (buy, sell, short, cover), and swapping
			// arguments would silently apply delays to the wrong side.
			ABHost.CallFunction( FnSetTradeDelays , 
				new ATVar( buyDelay ), new ATVar( sellDelay ), new ATVar( shortDelay ), new ATVar( coverDelay ) );
		}

        // ** ValueWhen( for boolexpresion, ArrayValues, [,NthOccurance] ) **
		public static ATArray ValueWhen( ATArray expression, ATArray valueArray, float nth ) 
		{
			// The occurrence number is passed as a scalar float.
			ATVar ret = ABHost.CallFunction( FnValueWhen , new ATVar( expression ), new ATVar( valueArray ), new ATVar( nth ) );
			return ret.GetArray();
		}

		public static ATArray ValueWhen( ATArray expression, ATArray valueArray ) 
		{
			// Defaults the occurrence to 1.
			ATVar ret = ABHost.CallFunction( FnValueWhen , new ATVar( expression ), new ATVar( valueArray ), new ATVar( 1f ) );
			return ret.GetArray();
		}

		//  ** AlertIf( boolexpression,command,[text], [,Optype [,Atflags [,lookbackPeriod]]] ) **
		public static void AlertIf( ATArray expression, string command, string text, AlertIfType type, AlertIfFlags flags, float lookBack ) 
		{
			// Both enums are cast to float, and all six values go to the host in positional order;
			// nothing is read back.
			ABHost.CallFunction( FnAlertIf , new ATVar( expression ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( (float) flags), new ATVar( lookBack ) );
		}
		public static void AlertIf( ATArray expression, string command, string text, AlertIfType type, AlertIfFlags flags ) 
		{
			// Defaults the lookback to 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( expression ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( (float) flags ), new ATVar( 1f ) );
		}

		public static void AlertIf( ATArray expression, string command, string text, AlertIfType type ) 
		{
			// Defaults the flags to 15 and the lookback to 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( expression ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( 15f ), new ATVar( 1f ) );
		}

		public static void AlertIf( ATArray expression, string command, string text ) 
		{
			// Defaults the type to 0, the flags to 15 and the lookback to 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( expression ), new ATVar( command ), new ATVar( text ), 
				new ATVar( 0f ), new ATVar( 15f ), new ATVar( 1f ) );
		}
		public static void AlertIf( ATArray expression, string command, string text, float type, float flags, float lookBack) 
		{
			// Float form of the full call; values are forwarded without any enum cast.
			ABHost.CallFunction(FnAlertIf, new ATVar(expression), new ATVar(command), new ATVar(text),
				new ATVar(type), new ATVar(flags), new ATVar(lookBack));
		}
		public static void AlertIf( ATArray expression, string command, string text, float type, float flags ) 
		{
			// Same lookback default of 1 as the enum overloads.
			ABHost.CallFunction(FnAlertIf, new ATVar(expression), new ATVar(command), new ATVar(text),
				new ATVar(type), new ATVar(flags), new ATVar(1f));
		}

		public static void AlertIf( ATArray expression, string command, string text, float type ) 
		{
			// Same defaults of 15 for flags and 1 for lookback as the enum overloads.
			ABHost.CallFunction(FnAlertIf, new ATVar(expression), new ATVar(command), new ATVar(text),
				new ATVar(type), new ATVar(15f), new ATVar(1f));
		}

		public static void AlertIf( float expression, string command, string text, AlertIfType type, AlertIfFlags flags, float lookBack ) 
		{
			// A scalar expression is wrapped into an ATArray, so the host always receives an array
			// as the first argument.
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( (float) flags ), new ATVar( lookBack ) );
		}

		public static void AlertIf( float expression, string command, string text, AlertIfType type, AlertIfFlags flags ) 
		{
			// Scalar expression wrapped; the lookback defaults to 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( (float) flags ), new ATVar( 1f ) );
		}

		public static void AlertIf( float expression, string command, string text, AlertIfType type ) 
		{
			// Scalar expression wrapped; flags default to 15 and lookback to 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( (float) type ), new ATVar( 15f ), new ATVar( 1f ) );
		}

		public static void AlertIf( float expression, string command, string text ) 
		{
			// Scalar expression wrapped; type 0, flags 15 and lookback 1.
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( 0f ), new ATVar( 15f ), new ATVar( 1f ) );
		}

		public static void AlertIf( float expression, string command, string text, float type, float flags, float lookBack ) 
		{
			// Scalar expression wrapped, with all other values forwarded as floats.
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( type ), new ATVar( flags ), new ATVar( lookBack ) );
		}

		public static void AlertIf( float expression, string command, string text, float type, float flags ) 
		{
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( type ), new ATVar( flags ), new ATVar( 1f ) );
		}

		public static void AlertIf( float expression, string command, string text, float type ) 
		{
			ABHost.CallFunction( FnAlertIf , new ATVar( new ATArray( expression ) ), new ATVar( command ), new ATVar( text ), 
				new ATVar( type ), new ATVar( 15f ), new ATVar( 1f ) );
		}

		//  ** ApplyStop( type, mode, amount, exit, volat, reentrydelay ) **
		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, float amount, ApplyStopExit exitatstop, bool volat, float reEntryDelay ) 
		{
			// Every ApplyStop overload sends exactly eight values. The bool is mapped to 1f or 0f,
			// and slots 6 and 7 are fixed at 0 and -1, the positions the extended overloads name
			// ValidFrom and ValidTo.
			ABHost.CallFunction( FnApplyStop , 
				new ATVar( (float) type ),  // 0
				new ATVar( (float) mode ),  // 1
				new ATVar( amount ),  // 2
				new ATVar( (float) exitatstop ),  // 3
				new ATVar( volat ? 1f : 0f ),  // 4
				new ATVar( reEntryDelay ),  // 5
				new ATVar( 0f ),  // 6
				new ATVar( -1f ) // 7
			);
		}

		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, float amount, ApplyStopExit exitatstop, bool volat ) 
		{
			// Same as the full form with reEntryDelay sent as 0.
			ABHost.CallFunction( FnApplyStop , new ATVar( (float) type ), new ATVar( (float) mode ), new ATVar( amount ), new ATVar( (float) exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, float amount, ApplyStopExit exitatstop ) 
		{
			// Both volat and reEntryDelay are sent as 0.
			ABHost.CallFunction( FnApplyStop , new ATVar( (float) type ), new ATVar( (float) mode ), new ATVar( amount ), new ATVar( (float) exitatstop ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, ATArray amount, ApplyStopExit exitatstop, bool volat, float reEntryDelay ) 
		{
			// The amount is an array, so it can vary per bar; the other slots are filled as in the
			// scalar-amount overload.
			ABHost.CallFunction( FnApplyStop , new ATVar( (float) type ), new ATVar( (float) mode ), new ATVar( amount ), new ATVar( (float) exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( reEntryDelay ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, ATArray amount, ApplyStopExit exitatstop, bool volat ) 
		{
			ABHost.CallFunction( FnApplyStop , new ATVar( (float) type ), new ATVar( (float) mode ), new ATVar( amount ), new ATVar( (float) exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( ApplyStopType type, ApplyStopMode mode, ATArray amount, ApplyStopExit exitatstop ) 
		{
			ABHost.CallFunction( FnApplyStop , new ATVar( (float) type ), new ATVar( (float) mode ), new ATVar( amount ), new ATVar( (float) exitatstop ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}


		/// <summary>
		/// Float form for type, mode and exit, so raw numbers can be used instead of enums; the
		/// bool is still mapped to 1f or 0f.
		/// </summary>
		public static void ApplyStop( float type, float mode, float amount, float exitatstop, bool volat, float reEntryDelay ) 
		{
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( reEntryDelay ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, float amount, float exitatstop, bool volat ) 
		{
			// reEntryDelay is sent as 0.
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, float amount, float exitatstop ) 
		{
			// volat and reEntryDelay are both 0.
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, float amount ) 
		{
			// The exit slot also defaults to 0, so only type, mode and amount come from the
			// caller.
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, ATArray amount, float exitatstop, bool volat, float reEntryDelay ) 
		{
			// Array amount with float type and mode; the trailing slots are fixed at 0 and -1 as
			// elsewhere.
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( reEntryDelay ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, ATArray amount, float exitatstop, bool volat ) 
		{
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( volat ? 1f : 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, ATArray amount, float exitatstop ) 
		{
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( exitatstop ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		public static void ApplyStop( float type, float mode, ATArray amount ) 
		{
			// Array amount with exit, volat and reEntryDelay all 0.
			ABHost.CallFunction( FnApplyStop , new ATVar( type ), new ATVar( mode ), new ATVar( amount ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( 0f ), new ATVar( -1f ) );
		}

		// extended syntax
		public static void ApplyStop( float type, float mode, float amount, float exitatstop, float volat, float reEntryDelay, 
			float ValidFrom, float ValidTo ) 
		{
			// Here volat is a float forwarded unchanged rather than a bool mapped to 1 or 0, and
			// both validity slots come from the caller.
			ABHost.CallFunction( FnApplyStop , 
				new ATVar( type ), 
				new ATVar( mode ), 
				new ATVar( amount ), 
				new ATVar( exitatstop ), 
				new ATVar( volat ),
				new ATVar( reEntryDelay ),
				new ATVar( ValidFrom ),
				new ATVar( ValidTo ) );
		}

		public static void ApplyStop( float type, float mode, float amount, float exitatstop, float volat, float reEntryDelay, 
			float ValidFrom ) 
		{
			// Omits the last validity value, which is filled with -1.
			ABHost.CallFunction( FnApplyStop, 
				new ATVar( type ), 
				new ATVar( mode ), 
				new ATVar( amount ), 
				new ATVar( exitatstop ), 
				new ATVar( volat ),
				new ATVar( reEntryDelay ),
				new ATVar( ValidFrom ),
				new ATVar( -1f ) ); // -1 = infinity
		}

		public static void ApplyStop( float type, float mode, ATArray amount, float exitatstop, float volat, float reEntryDelay, 
			float ValidFrom, float ValidTo ) 
		{
			// Array-amount version of the extended form, sending all eight caller values.
			ABHost.CallFunction( FnApplyStop , 
				new ATVar( type ), 
				new ATVar( mode ), 
				new ATVar( amount ), 
				new ATVar( exitatstop ), 
				new ATVar( volat ),
				new ATVar( reEntryDelay ),
				new ATVar( ValidFrom ),
				new ATVar( ValidTo ) );
		}

		public static void ApplyStop( float type, float mode, ATArray amount, float exitatstop, float volat, float reEntryDelay, 
			float ValidFrom ) 
		{
			// Array amount, with the last validity slot defaulted to -1.
			ABHost.CallFunction( FnApplyStop, 
				new ATVar( type ), 
				new ATVar( mode ), 
				new ATVar( amount ), 
				new ATVar( exitatstop ), 
				new ATVar( volat ),
				new ATVar( reEntryDelay ),
				new ATVar( ValidFrom ),
				new ATVar( -1f ) ); // -1 = infinity
		}

		public static void SetStopPrecedence( float type1, float type2, float type3, float type4 )
		{
			// The four stop types are forwarded in the order given, which is the precedence the
			// host receives.
			ABHost.CallFunction( FnSetStopPrecedence , new ATVar( type1 ), new ATVar( type2 ), new ATVar( type3 ), new ATVar( type4 ) );
		}

        public static ATArray Equity(EquityMode mode, EquityRange range, float from, float to) 
		{
			// Enums are cast to float, and mode, range, from and to are sent in that order.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( (float) mode ), new ATVar( (float) range ), 
				new ATVar( from ), new ATVar( to ) );

			return ret.GetArray();
		}

        public static ATArray Equity(EquityMode mode, EquityRange range, float from) 
		{
			// to defaults to 0.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( (float) mode ), new ATVar( (float) range ), 
				new ATVar( from ), new ATVar( 0f ) );

			return ret.GetArray();
		}

        public static ATArray Equity(EquityMode mode, EquityRange range) 
		{
			// Both from and to default to 0.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( (float) mode ), new ATVar( (float) range ), 
				new ATVar( 0f ), new ATVar( 0f ) );

			return ret.GetArray();
		}

        public static ATArray Equity(EquityMode mode) 
		{
			// The range is sent as -1 here, whereas Equity(mode, range) forwards the caller's
			// range; from and to are 0.
			ATVar ret = ABHost.CallFunction( FnEquity , 
				new ATVar( (float) mode ), 
				new ATVar( -1f ), 
				new ATVar( 0f ), 
				new ATVar( 0f ) );

			return ret.GetArray();
		}

		public static ATArray Equity(float mode, float range, float from, float to) 
		{
			// Float form, forwarding all four values unchanged.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( mode ), new ATVar( range), 
				new ATVar( from ), new ATVar( to ) );

			return ret.GetArray();
		}

		public static ATArray Equity(float mode, float range, float from) 
		{
			// to defaults to 0.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( mode ), new ATVar( range), 
				new ATVar( from ), new ATVar( 0f ) );

			return ret.GetArray();
		}

		public static ATArray Equity(float mode, float range) 
		{
			// from and to default to 0.
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( mode ), new ATVar( range ), 
				new ATVar( 0f ), new ATVar( 0f ) );

			return ret.GetArray();
		}

		public static ATArray Equity(float mode) 
		{
			// The range defaults to -1, matching Equity(EquityMode).
			ATVar ret = ABHost.CallFunction( FnEquity , new ATVar( mode ), new ATVar( -1f ), 
				new ATVar( 0f ), new ATVar( 0f ) );

			return ret.GetArray();
		}

		public static ATArray Equity() 
		{
			// Sends mode 0 with range -1, so Equity() is equivalent to Equity(0f).
			ATVar ret = ABHost.CallFunction( FnEquity , 
				new ATVar( 0f ), 
				new ATVar( -1f ), 
				new ATVar( 0f ), 
				new ATVar( 0f ) );

			return ret.GetArray();
		}

		//  ** object CreateStaticObject( progID ) **
		public static object CreateStaticObject( string progId ) 
		{
			// Returns the host object untyped; a null result is passed straight through, with no
			// wrapper.
			return ABHost.CallFunction( FnCreateStaticObject , new ATVar( progId ) ).GetObject();
		}

		// ** SendEmail( subject, message, showUI=0 )  ** 
		public static void SendEmail( string subject, string message, float showUI )
		{
			// showUI is forwarded as a float.
			ABHost.CallFunction( FnSendEmail , new ATVar( subject ), new ATVar( message ), new ATVar( showUI ) );
		}

		public static void SendEmail( string subject, string message )
		{
			// Defaults showUI to 0.
			ABHost.CallFunction( FnSendEmail , new ATVar( subject ), new ATVar( message ), new ATVar( 0f ) );
		}

		// ** REVERSE( array, first, last ) **
		public static ATArray Reverse( ATArray array, float first, float last ) 
		{
			// First and last bounds are forwarded as given.
			ATVar ret = ABHost.CallFunction( FnReverse , new ATVar( array ), new ATVar( first ), new ATVar( last ) );
			return ret.GetArray();
		}

		public static ATArray Reverse( ATArray array, float first ) 
		{
			// last defaults to -1.
			ATVar ret = ABHost.CallFunction( FnReverse , new ATVar( array ), new ATVar( first ), new ATVar( -1f ) );
			return ret.GetArray();
		}

		public static ATArray Reverse( ATArray array ) 
		{
			// Covers the whole call with first 0 and last -1.
			ATVar ret = ABHost.CallFunction( FnReverse , new ATVar( array ), new ATVar( 0f ), new ATVar( -1f ) );
			return ret.GetArray();
		}

		// ** SORT( Array, First, Last [,indexmode] ) **
		public static ATArray Sort( ATArray array, float first, float last, float indexMode ) 
		{
			// All four values are forwarded in order.
			ATVar ret = ABHost.CallFunction( FnSort , new ATVar( array ), new ATVar( first ), new ATVar( last ), new ATVar( indexMode ) );
			return ret.GetArray();
		}

		public static ATArray Sort( ATArray array, float first, float last ) 
		{
			// indexMode defaults to 0.
			ATVar ret = ABHost.CallFunction( FnSort , new ATVar( array ), new ATVar( first ), new ATVar( last ), new ATVar( 0f ) );
			return ret.GetArray();
		}

		public static ATArray Sort( ATArray array, float first ) 
		{
			// last defaults to -1 and indexMode to 0.
			ATVar ret = ABHost.CallFunction( FnSort , new ATVar( array ), new ATVar( first ), new ATVar( -1f ), new ATVar( 0f ) );
			return ret.GetArray();
		}

		public static ATArray Sort( ATArray array ) 
		{
			// first 0, last -1 and indexMode 0, the same as Sort(array, 0, -1, 0).
			ATVar ret = ABHost.CallFunction( FnSort , new ATVar( array ), new ATVar( 0f ), new ATVar( -1f ), new ATVar( 0f ) );
			return ret.GetArray();
		}
	}
}

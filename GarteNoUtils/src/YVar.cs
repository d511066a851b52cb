using System;
using System.Collections;
using GarteNo.PlugIn;
using GarteNo.Utils;

namespace GarteNo.Utils
{
  /// <summary>
  /// Helper Class to work with the variable storage (MAIN variables, not indicators)
  /// </summary>
  public static class YVar
  {
    #region Global Constants
    /// <summary>
    /// Comma separated list of the registered GLOBAL variables (not AFL indicators)
    /// </summary>
    private static string globalVarNames = "";

    #endregion

    #region Global Public functions

    /// <summary>
    /// Use this function to create name for Global Variables
    /// If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="register"></param>
    /// <returns></returns>
    public static string GlobalVarName(string varName, bool register)
    {
      // The "Global-" prefix keeps global keys apart from security keys ("Ticker-name") and chart
      // keys ("ChartId-name"), which all share one static variable store.
      string key = "Global-" + varName;

      if (register)
      {
        // Adding varName to list of global variables
        string theNames = globalVarNames + ",";
        // The list always starts with a comma, so wrapping the key in commas matches whole entries
        // only. For example, with ",Global-A,Global-AB" the key "Global-A" matches once and is not
        // added twice, while "Global-B" does not match inside "Global-AB". A name that itself
        // contains a comma would be split into two entries later.
        if (!theNames.Contains("," + key + ","))
          globalVarNames = theNames + key;
      }
      return key;
    }

    /// <summary>
    /// Sets Global Variable with specified value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void GlobalVarSet(string varName, float varValue)
    {
      string key = GlobalVarName(varName, true);
      AFMisc.StaticVarSet(key, varValue);
    }

    /// <summary>
    /// Sets Global Variable with specified string value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void GlobalVarSetText(string varName, string varValue)
    {
      string key = GlobalVarName(varName, true);
      AFMisc.StaticVarSetText(key, varValue);
    }

    /// <summary>
    /// Gets the value of GLobal Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static float GlobalVarGet(string varName)
    {
      return AFMisc.StaticVarGet(GlobalVarName(varName, false)).GetFloat();
    }

    /// <summary>
    /// Gets the string value of GLobal Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static string GlobalVarGetText(string varName)
    {
      return AFMisc.StaticVarGetText(GlobalVarName(varName, false));
    }

    /// <summary>
    /// Removes all Global Variables from the storage (list of names should be kept in the GlobalVarName function
    /// </summary>
    public static void GlobalVarsRemove()
    {
      // Splitting an empty list would give one empty element. The loop would skip it anyway, so
      // this early return only saves the work.
      if (globalVarNames.Length == 0) return; // we don't have global variables yet

      string[] vars = globalVarNames.Split(new char[] { ',' });

      // The loop starts at 1 because the list always begins with a comma, so element 0 of the
      // split is always the empty string. The names stay in the list after removal, so a later
      // trace or remove call still walks them.
      for (int i = 1; i < vars.GetLength(0); i++)
      {
        AFMisc.StaticVarRemove(vars[i]);
      }
    }

    /// <summary>
    /// Dumps all the Global Variables to the GarteNo Debug, using AFMisc.Trace
    /// </summary>
    public static void GlobalVarsTrace()
    {
      if (globalVarNames.Length == 0) 
      { 
        AFMisc.Trace("There are no global variables registered."); 
        return; 
      } // we don't have global variables yet
      string[] vars = globalVarNames.Split(new char[] { ',' });

      // The loop starts at 1 for the same reason as in GlobalVarsRemove: element 0 is the empty
      // text before the leading comma.
      for (int i = 1; i < vars.GetLength(0); i++)
      {
        ATVar atvar = AFMisc.StaticVarGet(vars[i]); 
        AFMisc.Trace("Global variable: " + vars[i] + " " + atvar.ToString());
      }
    }
    #endregion


    #region SECURITY VARIABLES
    /// <summary>
    /// Registered Security VARIABLES (Ticker + variable name, not AFL INDICATORS), by security name
    /// </summary>
    private static Hashtable securityVarNames = new Hashtable();

    /// <summary>
    /// Stores the security Name, because it's really annoying to pull it from AFL
    /// </summary>
    private static ATAfl securityNameAfl = new ATAfl("GarteNo.Utils.YVars.SecurityName");

    /// <summary>
    /// Use this function to create a name of the Security Variables
    /// If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="register"></param>
    /// <returns></returns>
    public static string SecurityVarName(string varName, bool register)
    {
      // create the security variable name (Ticker - variable name)
      string secName = "";

      // The ticker name is cached in an AFL variable the first time it is needed and read back on
      // later calls. A value of any type other than string counts as "not cached yet".
      ATVar nameVar = securityNameAfl.GetATVar();

      if (nameVar.Type != ATVarType.atvtString)
      {
        secName = AFInfo.Name();
        securityNameAfl.Set(secName);
      }
      else
      {
        secName = nameVar.GetString();
      }

      // For example, ticker "MSFT" and variable "Stop" give the key "MSFT-Stop". If a ticker name
      // itself contains "-", two different ticker and variable pairs can produce the same key.
      string key = secName + "-" + varName;

      if (register)
      {
        // Adding varName to list of security variables
        if (!securityVarNames.ContainsKey(secName))
        {
          // Each per-security list is stored with a leading comma, the same layout as
          // globalVarNames, so the remove and trace loops can skip element 0.
          securityVarNames.Add(secName, "," + key);
        }
        else
        {
          string theNames = (string)securityVarNames[secName] + ",";
          if (!theNames.Contains("," + key + ","))
            securityVarNames[secName] = theNames + key;
        }
      }
      return key;
    }

    /// <summary>
    /// Sets Security Variable with specified value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void SecurityVarSet(string varName, float varValue)
    {
      string key = SecurityVarName(varName, true);
      AFMisc.StaticVarSet(key, varValue);
    }

    /// <summary>
    /// Sets Security Variable with specified string value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void SecurityVarSetText(string varName, string varValue)
    {
      string key = SecurityVarName(varName, true);
      AFMisc.StaticVarSetText(key, varValue);
    }

    /// <summary>
    /// Gets the value of Security Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static float SecurityVarGet(string varName)
    {
      string key = SecurityVarName(varName, false);
      return AFMisc.StaticVarGet(key).GetFloat();
    }

    /// <summary>
    /// Gets the string value of Security Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static string SecurityVarGetText(string varName)
    {
      string key = SecurityVarName(varName, false);
      return AFMisc.StaticVarGetText(key);
    }

    /// <summary>
    /// Removes all Security Variables from the storage (list of names should be kept in the SecurityVarName function
    /// </summary>
    public static void SecurityVarsRemove()
    {      
      // This reads AFInfo.Name() directly rather than the cached ticker. The lookup only finds a
      // list when the two names are the same. Lists registered through the BT functions under
      // other securities are not touched here.
      string currentTicker = AFInfo.Name();
      if (securityVarNames.ContainsKey(currentTicker))
      {
        string[] vars = ((string)securityVarNames[currentTicker]).Split(new char[] { ',' });

        for (int i = 1; i < vars.GetLength(0); i++)
        {
          AFMisc.StaticVarRemove(vars[i]);
        }
      }
    }

    /// <summary>
    /// Dumps all the Security Variables to the GarteNo Debug, using AFMisc.Trace
    /// </summary>
    public static void SecurityVarsTrace()
    {
      // The lookup uses the current ticker, so only that security's registered variables are
      // printed.
      string currentTicker = AFInfo.Name();
      if (securityVarNames.ContainsKey(currentTicker))
      {
        string[] vars = ((string)securityVarNames[currentTicker]).Split(new char[] { ',' });

        for (int i = 1; i < vars.GetLength(0); i++)
        {
          ATVar atvar = AFMisc.StaticVarGet(vars[i]);
          AFMisc.Trace("Security variable: " + vars[i] + " " + atvar.ToString());
        }
      } else {
          AFMisc.Trace("There are no security variables registered."); 
          return; 
      } 
    }


    /// <summary>
    /// Use this function to create a name of the Security Variables (for Backtesting only)
    /// If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values
    /// </summary>
    /// <param name="secName">name of the security to work with</param>
    /// <param name="varName"></param>
    /// <param name="register"></param>
    /// <returns></returns>
    public static string SecurityVarNameBT(string secName, string varName, bool register)
    {
      // create the security variable name (Ticker - variable name)

      string key = secName + "-" + varName;
      // Registration works the same way as in SecurityVarName, but the caller supplies the
      // security. Keys therefore go into that security's list, which SecurityVarsRemove reaches
      // only while that ticker is current.
      if (register)
      {
        // Adding varName to list of security variables
        if (!securityVarNames.ContainsKey(secName))
        {
          securityVarNames.Add(secName, "," + key);
        }
        else
        {
          string theNames = (string)securityVarNames[secName] + ",";
          if (!theNames.Contains("," + key + ","))
            securityVarNames[secName] = theNames + key;
        }
      }
      return key;
    }

    /// <summary>
    /// Sets Security Variable with specified value (for Backtesting only)
    /// </summary>
    /// <param name="secName">name of the security in which to set value</param>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void SecurityVarSetBT(string secName, string varName, float varValue)
    {
      string key = SecurityVarNameBT(secName, varName, true);
      AFMisc.StaticVarSet(key, varValue);
    }

    /// <summary>
    /// Sets Security Variable with specified string value (for Backtesting only)
    /// </summary>
    /// <param name="secName">name of the security in which to set value</param>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void SecurityVarSetTextBT(string secName, string varName, string varValue)
    {
      string key = SecurityVarNameBT(secName, varName, true);
      AFMisc.StaticVarSetText(key, varValue);
      
    }

    /// <summary>
    /// Gets the value of Security Variable with specified id (for Backtesting only)
    /// </summary>
    /// <param name="secName">name of the security that contains value</param>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static float SecurityVarGetBT(string secName, string varName)
    {
      string key = SecurityVarNameBT(secName, varName, false);
      return AFMisc.StaticVarGet(key).GetFloat();
    }

    /// <summary>
    /// Gets the string value of Security Variable with specified id (for Backtesting only)
    /// </summary>
    /// <param name="secName">name of the security that contains value</param>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static string SecurityVarGetTextBT(string secName, string varName)
    {
      string key = SecurityVarNameBT(secName, varName, false);
      return AFMisc.StaticVarGetText(key);
    }



    #endregion



    #region CHART VARIABLES
    /// <summary>
    /// Stores ChartID, because it's really annoying to pull it from AFL
    /// </summary>
    private static ATAfl chartIdAfl = new ATAfl("GarteNo.Utils.YVars.ChartId");

    /// <summary>
    /// Registered CHART Indicator variables (ChartId + variable name, not AFL INDICATORS), by chart id
    /// </summary>
    private static Hashtable chartVarNames = new Hashtable();

    /// <summary>
    /// Use this function to create name for a CHART Indicator Variable name
    /// If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="register"></param>
    /// <returns></returns>
    public static string ChartVarName(string varName, bool register)
    {
      string chartId;
      ATVar atvarId = chartIdAfl.GetATVar();
      if (atvarId.Type != ATVarType.atvtString)
      {
        // The "#####" format gives the chart id with no leading zeros and no separators. A zero id
        // gives an empty string, so the key becomes "-name". The id is cached as a string in AFL
        // for later calls in the same run.
        chartId = AFMisc.GetChartId().ToString("#####");
        chartIdAfl.Set(chartId);
      }
      else
      {
        chartId = atvarId.GetString();
      }

      // For example, chart id 12 and variable "Lvl" give the key "12-Lvl".
      string key = chartId + "-" + varName;
      if (register)
      {        
        // Adding varName to list of chart variables
        if (!chartVarNames.ContainsKey(chartId))
        {
          chartVarNames.Add(chartId, "," + key);
        }
        else
        {
          string theNames = (string)chartVarNames[chartId] + ",";
          if (!theNames.Contains("," + key + ","))
            chartVarNames[chartId] = theNames + key;
        }
      }
      return key;
    }

    /// <summary>
    /// Sets CHART Indicator Variable with specified value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void ChartVarSet(string varName, float varValue)
    {
      string key = ChartVarName(varName, true);
      AFMisc.StaticVarSet(key, varValue);
    }

    /// <summary>
    /// Sets CHART Indicator Variable with specified value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    /// <param name="register">If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values</param>
    public static void ChartVarSet(string varName, float varValue, bool register)
    {
      // With register set to false the value is stored but left out of the chart's list, so
      // ChartVarsRemove and ChartVarsTrace will skip it.
      string key = ChartVarName(varName, register);
      AFMisc.StaticVarSet(key, varValue);
    }

    /// <summary>
    /// Sets CHART Indicator Variable with specified string value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    public static void ChartVarSetText(string varName, string varValue)
    {
      string key = ChartVarName(varName, true);
      AFMisc.StaticVarSetText(key, varValue);
    }

    /// <summary>
    /// Sets CHART Indicator Variable with specified string value
    /// </summary>
    /// <param name="varName"></param>
    /// <param name="varValue"></param>
    /// <param name="register">If "register" is TRUE, the name will also be 
    /// remembered in the list, from which StaticVarRemove() function can get it and Trace() can print current values</param>
    public static void ChartVarSetText(string varName, string varValue, bool register)
    {
      string key = ChartVarName(varName, register);
      AFMisc.StaticVarSetText(key, varValue);
    }

    /// <summary>
    /// Gets the value of CHART Indicator Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static float ChartVarGet(string varName)
    {
      string key = ChartVarName(varName, false);      
      return AFMisc.StaticVarGet(key).GetFloat();
    }

    /// <summary>
    /// Gets the string value of CHART Indicator Variable with specified id
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    public static string ChartVarGetText(string varName)
    {
      string key = ChartVarName(varName, false);
      return AFMisc.StaticVarGetText(key);
    }

    /// <summary>
    /// Removes all CHART Indicator Variable from the storage (list of names should be kept in the ChartVarName function
    /// </summary>
    public static void ChartVarsRemove()
    {
      // The id must be formatted exactly as in ChartVarName. Any other format would miss the
      // Hashtable key the names were registered under.
      string chartId = AFMisc.GetChartId().ToString("#####");
      if (chartVarNames.ContainsKey(chartId))
      {
        string[] vars = ((string)chartVarNames[chartId]).Split(new char[] { ',' });

        for (int i = 1; i < vars.GetLength(0); i++)
        {
          AFMisc.StaticVarRemove(vars[i]);
        }
      }
    }

    /// <summary>
    /// Dumps all the CHART Indicator Variable to the GarteNo Debug, using AFMisc.Trace
    /// </summary>
    public static void ChartVarsTrace()
    {
      // This uses the same "#####" format as ChartVarName so the lookup finds the registered list.
      string chartId = AFMisc.GetChartId().ToString("#####");
      if (chartVarNames.ContainsKey(chartId))
      {
        string[] vars = ((string)chartVarNames[chartId]).Split(new char[] { ',' });

        for (int i = 1; i < vars.GetLength(0); i++)
        {
          ATVar atvar = AFMisc.StaticVarGet(vars[i]);
          AFMisc.Trace("Chart variable: " + vars[i] + " " + atvar.ToString());
        }
      }
      else
      {
        AFMisc.Trace("There are no chart variables registered.");
        return;
      }
    }

    #endregion

    #region YVAR Details funcitons
    /// <summary>
    /// returns YVar type for the variable name
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    internal static float VarType(string varName)
    {
      return (float)ABHost.GetVariable(varName).Type;
    }

    /// <summary>
    /// returns YVar type for the Static Variable name
    /// </summary>
    /// <param name="varName"></param>
    /// <returns></returns>
    internal static float StaticVarType(string varName)
    {
      // This calls the AFL StaticVarGet function by name through the host and returns only the
      // type code of the result, cast to float.
      return (float)ABHost.CallFunction(fnStaticVarGet, ABHost.StringToATVar(varName)).Type;
    }

    /// <summary>
    /// Function names are passed to ABHost.CallFunction as byte arrays, so they are converted once
    /// when the class loads.
    /// </summary>
    private static readonly byte[] fnStaticVarGet = ABHost.StringToByteArray("StaticVarGet");
    private static readonly byte[] fnStaticVarSet = ABHost.StringToByteArray("StaticVarSet");

    #endregion
  }
}

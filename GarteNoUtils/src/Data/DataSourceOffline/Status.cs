using GarteNo.PlugIn;

namespace GarteNo.Utils.Data.DataSourceOffline
{
  /// <summary>
  /// Current BarStatus
  /// </summary>
  public enum Status
  {
    /// <summary>
    /// The bar to load was just identified
    /// </summary>
    New,
    /// <summary>
    /// We sent the single Ticker to the Scanner
    /// </summary>
    Queued,
    /// <summary>
    /// Scanner has processed this bar
    /// </summary>
    Processed,
    /// <summary>
    /// Ready and Failed are the states a bar can reach after Processed.
    /// </summary>
    Ready,
    Failed
  }
}

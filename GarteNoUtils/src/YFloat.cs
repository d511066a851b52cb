namespace GarteNo.Utils
{
    /// <summary>
    /// Float constants of the utils.
    /// </summary>
    public static class YFloat
    {
        /// <summary>
        /// The host's null value, the same as ATFloat.Null.
        /// </summary>
        public const float FLOAT_NULL = ATFloat.Null;
    }
}

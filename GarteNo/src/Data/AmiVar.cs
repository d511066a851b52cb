using System;

namespace GarteNo.Data
{
    /// <summary>Represents time series data of GarteNo.</summary>
    /// <seealso cref="AmiVar"/>
    public struct AmiVar
    {
        /// <summary>Type of the value stored in the structure.</summary>
        public AmiVarType Type;

        /// <summary>Float portion of union represented by this structure.</summary>
        /// <remarks>
        ///     Used only if <see cref="Type"/> is set to
        ///     <see cref="AmiVarType.Float"/> value.
        /// </remarks>
        public float Float;

        /// <summary>Array portion of union represented by this structure.</summary>
        /// <remarks>
        ///     Used only if <see cref="Type"/> is set to
        ///     <see cref="AmiVarType.Array"/> value.
        /// </remarks>
        public float[] Array;

        /// <summary>String portion of union represented by this structure.</summary>
        /// <remarks>
        ///     Used only if <see cref="Type"/> is set to
        ///     <see cref="AmiVarType.String"/> value.
        /// </remarks>
        public string String;

        /// <summary>Creates structure to represent float.</summary>
        /// <param name="f">Float value to represent by this structure.</param>
        /// <remarks>
        ///     Note that some fields in this structures are ignored (namely
        ///     <see cref="Array"/>, <see cref="String"/>).
        /// </remarks>
        public AmiVar(float f)
        {
            Type   = AmiVarType.Float;
            Float  = f;
            Array  = null;
            // The unused string field is empty rather than null. The array field is set to null.
            String = string.Empty;
        }

        /// <summary>Creates structure to represent string.</summary>
        /// <param name="s">String value to represent by this structure.</param>
        /// <remarks>
        ///     Note that some fields in this structures are ignored (namely
        ///     <see cref="Array"/>, <see cref="Float"/>).
        /// </remarks>
        public AmiVar(string s)
        {
            Type   = AmiVarType.String;
            // The unused float field is zeroed so that every field of the struct is assigned.
            Float  = 0;
            Array  = null;
            String = s;
        }

        /// <summary>Creates structure to represent Array.</summary>
        /// <param name="a">Array value to represent by this structure.</param>
        /// <remarks>
        ///     Note that some fields in this structures are ignored (namely
        ///     <see cref="Float"/>, <see cref="String"/>).
        /// </remarks>
        public AmiVar(float[] a)
        {
            // The array is stored by reference, so later changes to the caller's array show
            // through this value.
            Type   = AmiVarType.Array;
            Float  = 0;
            Array  = a;
            String = string.Empty;
        }
    }
}

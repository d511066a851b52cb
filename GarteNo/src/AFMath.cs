/*
 * Provides the math functions for indicator code, over single floats and over ATArray series. Most
 * array overloads allocate a result ATArray and walk the input and output with raw float pointers
 * in step. Wherever an input is the ATFloat.Null sentinel or NaN they write Null, and otherwise
 * they store a System.Math-based result cast back to float. Most float overloads apply the same
 * missing-value test to one value. Atan2 and the array forms of Max and Min instead pass their
 * arguments as ATVar values to a host function, named by a byte array built once per class, and
 * read back an array or a float. Prec floors values to a power-of-ten step and handles the leading
 * and trailing gaps of a series apart from its middle.
 */
using System;

namespace GarteNo
{

/// <summary>This is a partial implementation of System.Math to be used by indicators.
/// Some methods like Abs have been restyled to operate on ATArray objects as well as floats.
/// If a function has no overload for ATArray, any float inputs are assumed to be arrays filled with a single constant value.
/// Other functions like Max have been re-implemented to use the equivalent method in GarteNo for higher performance.
/// </summary>
[System.Diagnostics.DebuggerStepThrough]
public static class AFMath
{
    /// <summary>Absolute value (returns an array the same size)
    /// </summary>
    public static unsafe ATArray Abs(ATArray array)
    {
        // Left unassigned here; the interop call receives its address, and the next line wraps
        // whatever pointer it stores there.
        float* pfOut;
        // The host call receives the input's raw buffer and its length; no Null or NaN test is
        // made on this side, unlike the float overload below.
        PlugIn.Protected.DotNetHostInterop.ExtraArrayCopy(array.array, &pfOut, array.length);
        // The result reuses the input's length, so it lines up element for element with the input
        // series.
        return new ATArray(pfOut, array.length);
    }

    /// <summary>Absolute value (take the absolute value of a float)
    /// </summary>
    public static float Abs(float number)
    {
        // The Null sentinel and NaN are both treated as missing and reported as Null rather than
        // passed to Math.Abs.
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return Math.Abs(number);
        }
    }

    /// <summary>Arc cosine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Acos(ATArray array)
    {
        // The result's length is set by the ATArray default constructor, and the loop below reads
        // the input for that many elements, so the input must hold at least result.length values.
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Acos is only defined on -1 to 1; an input such as 2 passes this test, reaches
            // Math.Acos and is stored as NaN, not Null.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Acos(*pfIn);
            }
            // Both pointers advance together, so output element i always corresponds to input
            // element i.
            ++pfOut;
            ++pfIn;
        }

        // The input is only read; every value goes to the newly allocated result.
        return result;
    }

    /// <summary>Arc cosine (takes a float, returns a float)
    /// </summary>
    public static float Acos(float number)
    {
        // Same missing-value test as the array form; Acos(1) gives 0, while Acos(2) gives NaN from
        // Math.Acos, not Null.
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Acos(number);
        }
    }

    /// <summary>Arc sine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Asin(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // As with Acos, only -1 to 1 gives a real result; Asin(0.5) is computed in double as
            // about 0.5236 and narrowed to float on store.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Asin(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Arc sine (takes a float, returns a float)
    /// </summary>
    public static float Asin(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Asin(number);
        }
    }

    /// <summary>Arc tangent (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Atan(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Atan accepts any finite or infinite input, so only the missing-value test is needed;
            // results stay within about -1.5708 to 1.5708.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Atan(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Arc tangent (takes a float, returns a float)
    /// </summary>
    public static float Atan(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Atan(number);
        }
    }

    /// <summary>
    /// Host function name as a byte array, built once when the class is initialised and shared by
    /// all four Atan2 overloads.
    /// </summary>
    static readonly byte[] FnAtan2 = PlugIn.ABHost.StringToByteArray("ATAN2");

    /// <summary>
    /// Both arrays are wrapped as ATVar arguments in the order given, and the host's result is read
    /// back with GetArray; no Null or NaN filtering happens on this side.
    /// </summary>
    public static ATArray Atan2(ATArray array1, ATArray array2)
    {
        return PlugIn.ABHost.CallFunction(FnAtan2, new ATVar[] { new ATVar(array1), new ATVar(array2) }).GetArray();
    }

    /// <summary>
    /// The float is passed as a scalar ATVar and argument order is kept, so Atan2(array, x) and
    /// Atan2(x, array) send their arguments to the host in opposite orders.
    /// </summary>
    public static ATArray Atan2(ATArray array, float number)
    {
        return PlugIn.ABHost.CallFunction(FnAtan2, new ATVar[] { new ATVar(array), new ATVar(number) }).GetArray();
    }

    public static ATArray Atan2(float number, ATArray array)
    {
        return PlugIn.ABHost.CallFunction(FnAtan2, new ATVar[] { new ATVar(number), new ATVar(array) }).GetArray();
    }

    public static float Atan2(float number1, float number2)
    {
        // The all-float form still goes through the host and reads a float back with GetFloat,
        // whereas the float forms of Max and Min are computed locally.
        return PlugIn.ABHost.CallFunction(FnAtan2, new ATVar[] { new ATVar(number1), new ATVar(number2) }).GetFloat();
    }

    /// <summary>Ceiling (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Ceil(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Ceiling rounds toward positive infinity: 2.1 becomes 3 and -2.9 becomes -2.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Ceiling(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Ceiling (takes a float, returns a float)
    /// </summary>
    public static float Ceil(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Ceiling(number);
        }
    }

    /// <summary>Cosine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Cos(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Cos takes its input as radians; the double result is cast back to float when
            // stored.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Cos(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Cosine (takes a number, returns a number)
    /// </summary>
    public static float Cos(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Cos(number);
        }
    }

    /// <summary>Hyperbolic Cosine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Cosh(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Cosh grows fast: Cosh(100) is about 1.3e43, beyond float's range, so the cast
            // stores positive infinity.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Cosh(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Hyperbolic Cosine (takes a float, returns a float)
    /// </summary>
    public static float Cosh(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Cosh(number);
        }
    }

    /// <summary>Exponential Function (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Exp(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Exp(89) is about 4.5e38, beyond float's range, so the cast stores positive infinity;
            // Exp of a large negative number underflows to 0.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Exp(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Exponential Function (takes a number, returns a number)
    /// </summary>
    public static float Exp(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Exp(number);
        }
    }

    /// <summary>Floor (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Floor(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Floor rounds toward negative infinity: 2.9 becomes 2 and -2.1 becomes -3, which
            // differs from Int below for negative values.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Floor(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Floor (takes a number, returns a number)
    /// </summary>
    public static float Floor(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Floor(number);
        }
    }
	
	
	/// <summary>returns the fractional part of the series
	/// </summary>
    public static unsafe ATArray Frac(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                // Infinity has no fractional part, so 0 is written. Finite values have their
                // integer part toward zero subtracted, so the sign is kept: 2.75 gives 0.75, and
                // -2.75 gives -2.75 - (-2) = -0.75.
                if (Single.IsInfinity(*pfIn))
                    *pfOut = 0.0F;
                else if (*pfIn >= 0.0F)
                        *pfOut = *pfIn - (float)Math.Floor(*pfIn);
                    else
                        *pfOut = *pfIn - (float)Math.Ceiling(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>returns the fractional part of a number
    /// </summary>
    public static float Frac(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            // Same three cases as the array form; Frac(5) gives 0 and Frac(-0.5) gives -0.5.
            if (Single.IsInfinity(number))
                return 0.0F;
			else if (number >= 0.0F)
                return number - (float)Math.Floor(number);
			else
                return number - (float)Math.Ceiling(number);
        }
    }
	
	
	
	/// <summary>Integer (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Int(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                // Infinity passes through unchanged. Otherwise the value is truncated toward zero,
                // using Floor for non-negative input and Ceiling for negative input: 2.75 gives 2
                // and -2.75 gives -2, matching how Frac splits off the remainder.
                if (Single.IsInfinity(*pfIn))
                    *pfOut = *pfIn;
                else if (*pfIn >= 0.0F)
                        *pfOut = (float)Math.Floor(*pfIn);
                    else
                        *pfOut = (float)Math.Ceiling(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Integer (takes a number, returns a number)
    /// </summary>
    public static float Int(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            // Same truncation toward zero as the array form; Int(-0.5) gives -0 and Int(7.9) gives
            // 7.
            if (Single.IsInfinity(number))
                return number;
			else if (number >= 0.0F)
                return (float)Math.Floor(number);
			else
                return (float)Math.Ceiling(number);
        }
    }

    /// <summary>Natural Logarithm (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Log(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Missing values are filtered first, but zero and negatives still reach Math.Log: 0
            // gives negative infinity and -1 gives NaN, and both are stored as they are.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Log(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Natural Logarithm (takes a number, returns a number)
    /// </summary>
    public static float Log(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Log(number);
        }
    }

    /// <summary>Logarithm Base 10 (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Log10(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Log10(1000) gives 3; zero and negative inputs behave as in Log above.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Log10(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Logarithm Base 10 (takes a number, returns a number)
    /// </summary>
    public static float Log10(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Log10(number);
        }
    }

    /// <summary>Return the greater of two numbers (takes and returns arrays)
    /// </summary>
    static readonly byte[] FnMax = PlugIn.ABHost.StringToByteArray("MAX");

    /// <summary>
    /// The array forms call the host's MAX function through the shared FnMax name, wrapping the
    /// arguments as ATVar in the order given; Null handling is left to the host.
    /// </summary>
    public static ATArray Max(ATArray array1, ATArray array2)
    {
        return PlugIn.ABHost.CallFunction(FnMax, new ATVar[] { new ATVar(array1), new ATVar(array2) }).GetArray();
    }

    public static ATArray Max(ATArray array, float number)
    {
        return PlugIn.ABHost.CallFunction(FnMax, new ATVar[] { new ATVar(array), new ATVar(number) }).GetArray();
    }

    public static ATArray Max(float number, ATArray array)
    {
        return PlugIn.ABHost.CallFunction(FnMax, new ATVar[] { new ATVar(number), new ATVar(array) }).GetArray();
    }

    public static float Max(float number1, float number2)
    {
        // Ties and any comparison involving NaN are false and return number2: Max(3, 3) gives
        // number2, Max(NaN, 3) gives 3 and Max(3, NaN) gives NaN. No Null test is made, so the
        // sentinel is compared as an ordinary float.
        if (number1 > number2)
            return number1;
        else
            return number2;
    }

    /// <summary>Return the smaller of two numbers (takes and returns arrays)
    /// </summary>
    static readonly byte[] FnMin = PlugIn.ABHost.StringToByteArray("MIN");

    /// <summary>
    /// Same host call pattern as Max, using the MIN name.
    /// </summary>
    public static ATArray Min(ATArray array1, ATArray array2)
    {
        return PlugIn.ABHost.CallFunction(FnMin, new ATVar[] { new ATVar(array1), new ATVar(array2) }).GetArray();
    }

    public static ATArray Min(ATArray array, float number)
    {
        return PlugIn.ABHost.CallFunction(FnMin, new ATVar[] { new ATVar(array), new ATVar(number) }).GetArray();
    }

    public static ATArray Min(float number, ATArray array)
    {
        return PlugIn.ABHost.CallFunction(FnMin, new ATVar[] { new ATVar(number), new ATVar(array) }).GetArray();
    }

    public static float Min(float number1, float number2)
    {
        // Ties and NaN comparisons are false and return number1: Min(NaN, 3) gives NaN and Min(3,
        // NaN) gives 3. As with Max, the Null sentinel is not filtered.
        if (number1 > number2)
            return number2;
        else
            return number1;
    }

    /// <summary>Takes one array to the power of another (returns arrays)
    /// </summary>
    public static unsafe ATArray Power(ATArray array, ATArray exponential)
    {
        // Length comes from the default-constructed result, and both the base and the exponent
        // arrays are read for that many elements.
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;
        float* pfIn2 = exponential.array;

        for (int i = 0; i < result.length; i++)
        {
            // An element is missing if either its base or its exponent is Null or NaN; base 2 with
            // exponent 3 gives 8, while base 2 with a Null exponent gives Null.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn) || *pfIn2 == ATFloat.Null || float.IsNaN(*pfIn2))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Pow(*pfIn, *pfIn2);
            }
            ++pfOut;
            ++pfIn;
            ++pfIn2;
        }

        return result;
    }

    /// <summary>Raise an array to a fixed power (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Power(ATArray array, float exponential)
    {
        // A Null exponent returns an ATArray constructed from the Null sentinel without reading
        // the input; a NaN exponent does not match this test and goes to Math.Pow for each
        // element.
        if (exponential == ATFloat.Null)
        {
            return new ATArray(ATFloat.Null);
        }

        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Negative bases go to Math.Pow as they are: -8 to the power 2 gives 64, while -8 to
            // the power 0.5 gives NaN.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Pow(*pfIn, exponential);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Raise a fixed number to the power of an array (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Power(float number, ATArray exponential)
    {
        // Mirrors the previous overload with the roles swapped: a Null base returns early, while a
        // NaN base is not caught here.
        if (number == ATFloat.Null)
        {
            return new ATArray(ATFloat.Null);
        }

        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = exponential.array;

        for (int i = 0; i < result.length; i++)
        {
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Pow(number, *pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Raise a fixed number to the power of another fixed number (takes and returns floats)
    /// </summary>
    public static float Power(float number, float exponential)
    {
        // Either operand Null or NaN makes the result Null; Power(2, -1) gives 0.5.
        if (number == ATFloat.Null || float.IsNaN(number) || exponential == ATFloat.Null || float.IsNaN(exponential))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Pow(number, exponential);
        }
    }

    /// <summary>Round to integer (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Round(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // AwayFromZero sends halves away from zero: 2.5 gives 3 and -2.5 gives -3, where
            // Math.Round's default would give 2 and -2.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Round(*pfIn, MidpointRounding.AwayFromZero);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Round to integer (takes and returns floats)
    /// </summary>
    public static float Round(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Round(number, MidpointRounding.AwayFromZero);
        }
    }

    /// <summary>Round to multiple of 10^ integer (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Prec(ATArray array, int precision)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;
        // mult is 10 to the power precision: precision 2 gives 100, and precision -1 gives 0.1,
        // which floors to multiples of 10.
        double mult = Math.Pow(10.0, precision);

        // IntPtr.Size is 4 in a 32-bit process. The other branch runs the same steps, so a change
        // here needs the matching change there.
        if (IntPtr.Size == 4)
        {
            //work around JIT bug on 32-bit systems
            int start = 0;
            // Leading Null or NaN elements are written as Null and skipped, leaving start and both
            // pointers at the first usable element.
            while (start < result.length && (*pfIn == ATFloat.Null || float.IsNaN(*pfIn)))
            {
                *pfOut = ATFloat.Null;
                ++start;
                ++pfOut;
                ++pfIn;
            }

            // When every element is missing, start equals the length and nothing more is done.
            if (start < result.length)
            {
                int end = result.length;

                // Trailing Null or NaN elements are written as Null through indexing, leaving end
                // just past the last usable element; end cannot pass start, which holds a usable
                // value.
                while (end > start && (array.array[end - 1] == ATFloat.Null || float.IsNaN(array.array[end - 1])))
                {
                    result.array[end - 1] = ATFloat.Null;
                    --end;
                }

                // Inside the span only the Null sentinel is mapped, so a NaN there goes through
                // the arithmetic and is stored as NaN: [Null, 1.234, NaN, 5.678, Null] at
                // precision 1 gives [Null, 1.2, NaN, 5.6, Null].
                while (start < end)
                {
                    // The product with mult is computed in double, floored, divided back and
                    // narrowed to float. Flooring goes toward negative infinity, so 3.14159 at
                    // precision 2 gives 3.14 but -3.14159 gives -3.15.
                    if (*pfIn == ATFloat.Null)
                    {
                        *pfOut = ATFloat.Null;
                    }
                    else
                    {
                        *pfOut = (float)(Math.Floor(*pfIn * mult) / mult);
                    }
                    ++start;
                    ++pfOut;
                    ++pfIn;
                }
            }
        }
        else
        {
            // Same leading, trailing and middle passes as the 32-bit branch above.
            int start = 0;
            // This marks the leading run of empty or NaN values up to the first usable value.
            while (start < result.length && (*pfIn == ATFloat.Null || float.IsNaN(*pfIn)))
            {
                *pfOut = ATFloat.Null;
                ++start;
                ++pfOut;
                ++pfIn;
            }

            if (start < result.length)
            {
                int end = result.length;

                while (end > start && (array.array[end - 1] == ATFloat.Null || float.IsNaN(array.array[end - 1])))
                {
                    result.array[end - 1] = ATFloat.Null;
                    --end;
                }

                while (start < end)
                {
                    if (*pfIn == ATFloat.Null)
                    {
                        *pfOut = ATFloat.Null;
                    }
                    else
                    {
                        *pfOut = (float)(Math.Floor(*pfIn * mult) / mult);
                    }
                    ++start;
                    ++pfOut;
                    ++pfIn;
                }
            }
        }

        return result;
    }

    /// <summary>Round to multiple of 10^ integer (takes and returns floats)
    /// </summary>
    public static float Prec(float number, int precision)
    {
        // Both branches perform the same test and arithmetic; 123.456 at precision -1 uses mult
        // 0.1, floors 12.3456 to 12 and divides back to 120.
        if (IntPtr.Size == 4)
        {
            //work around JIT bug on 32-bit systems
            if (number == ATFloat.Null || float.IsNaN(number))
            {
                return ATFloat.Null;
            }
            else
            {
                double mult = Math.Pow(10.0, precision);
                return (float)(Math.Floor(number * mult) / mult);
            }
        }
        else
        {
            if (number == ATFloat.Null || float.IsNaN(number))
            {
                return ATFloat.Null;
            }
            else
            {
                double mult = Math.Pow(10.0, precision);
                return (float)(Math.Floor(number * mult) / mult);
            }
        }
    }

    /// <summary>Returns a number indicating the sign of an array
    /// </summary>
    public static unsafe ATArray Sign(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Math.Sign throws for NaN, so this test also keeps NaN away from it; the int result
            // -1, 0 or 1 is stored as a float.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = Math.Sign(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Returns a number indicating the sign of a float
    /// </summary>
    public static float Sign(float number)
    {
        // Sign(-0.3) gives -1 and Sign(0) gives 0.
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return Math.Sign(number);
        }
    }

    /// <summary>Sine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Sin(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // The input is taken as radians, and the double result is narrowed to float when
            // stored.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Sin(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Sine (takes a float, returns a float)
    /// </summary>
    public static float Sin(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Sin(number);
        }
    }

    /// <summary>Hyperbolic Sine (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Sinh(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // As with Cosh, results beyond float's range become infinity on the cast, negative for
            // large negative input.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Sinh(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Hyperbolic Sine (takes a float, returns a float)
    /// </summary>
    public static float Sinh(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Sinh(number);
        }
    }

    /// <summary>Square Root (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Sqrt(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Negative inputs reach Math.Sqrt and are stored as NaN rather than Null; Sqrt(2.25)
            // gives 1.5.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Sqrt(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Square Root (takes a float, returns a float)
    /// </summary>
    public static float Sqrt(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Sqrt(number);
        }
    }

    /// <summary>Tangent (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Tan(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Near odd multiples of π/2 the result becomes very large in magnitude and is stored
            // as it comes from Math.Tan.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Tan(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Tangent (takes a float, returns a float)
    /// </summary>
    public static float Tan(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Tan(number);
        }
    }

    /// <summary>Hyperbolic Tangent (takes and returns arrays)
    /// </summary>
    public static unsafe ATArray Tanh(ATArray array)
    {
        ATArray result = new ATArray();
        float* pfOut = result.array;
        float* pfIn = array.array;

        for (int i = 0; i < result.length; i++)
        {
            // Tanh stays within -1 to 1; infinite inputs give -1 or 1.
            if (*pfIn == ATFloat.Null || float.IsNaN(*pfIn))
            {
                *pfOut = ATFloat.Null;
            }
            else
            {
                *pfOut = (float)Math.Tanh(*pfIn);
            }
            ++pfOut;
            ++pfIn;
        }

        return result;
    }

    /// <summary>Hyperbolic Tangent (takes a float, returns a float)
    /// </summary>
    public static float Tanh(float number)
    {
        if (number == ATFloat.Null || float.IsNaN(number))
        {
            return ATFloat.Null;
        }
        else
        {
            return (float)Math.Tanh(number);
        }
    }
}

}

namespace GarteNo
{
  using GarteNo.PlugIn;
  using GarteNo.PlugIn.Protected;
  using System;
  using System.Diagnostics;
  using System.Collections;
  using System.Security;

  /// <summary>
  /// Array datatype.
  /// </summary>
  /// 
  [SuppressUnmanagedCodeSecurity]
  [DebuggerStepThrough]
  [DebuggerDisplay("Array = {Array}, Length = {Length}")]
  public sealed unsafe class ATArray : IEnumerable
  {
    /// <summary>
    /// Host-allocated buffer; every element access goes through this pointer, so it must stay valid
    /// until Free is called.
    /// </summary>
    internal float *array;
    /// <summary>
    /// Element count reported by the host when the buffer was allocated; constructors never take it
    /// from the caller.
    /// </summary>
    internal int length;

    /// <summary>
    /// Creates a new instance of the ATArray class that is empty.
    /// </summary>
    public ATArray()
    {
      float *mem;
      int len;

      // The host writes both the buffer address and its length through these out pointers.
      DotNetHostInterop.NewArray(&mem, &len);
      length = len;
      array = mem;
    }

    /// <summary>
    /// Creates a new instance of the ATArray class that has it's all members 
    /// initialized to <paramref name="f"/>.
    /// </summary>
    public ATArray(float f) 
    {
      float *mem;
      int len;

      // Same host-chosen length as the empty constructor, with every element set to f.
      DotNetHostInterop.NewArrayFill(&mem, &len, f);
      length = len;
      array = mem;
    }

    /// <summary>
    /// Creates a new instance of the ATArray class that has it's contents
    /// copied from <paramref name="a"/>.
    /// </summary>
    public ATArray(ATArray a)
    {
      float *mem;
      int len;

      // The host decides how many elements to copy; only the source pointer is passed, not
      // a.length.
      DotNetHostInterop.NewArrayCopy(&mem, &len, a.array);
      length = len;
      array = mem;
    }

    /// <summary>
    /// Wraps a buffer that an interop call has just produced. The new object takes ownership of
    /// arr, and len must match that buffer's size.
    /// </summary>
    internal ATArray(float *arr, int len)
    {
      length = len;
      array = arr;
    }


    /// <summary>
    /// Gets the lenth the current ATArray object.
    /// </summary>
    public int Length
    {
      get
      {
        return length;
      }
    }


    /// <summary>
    /// Gets the pointer to the managed C-style array represented by this ATArray object. 
    /// </summary>
    [CLSCompliant(false)]
    public float *Array
    {
      get 
      {
        return array;
      }
    }


    /// <summary>
    /// Returns a hash code of this ATArray object.
    /// </summary>
    /// <remarks>
    /// This method overrides the <see cref="Object.GetHashCode"/> method.
    /// </remarks>
    public override int GetHashCode()
    {
      // Reference identity only; element contents never take part in hashing.
      return base.GetHashCode();
    }

    /// <summary>
    /// Returns true if the provided object is equal to this ATArray object.
    /// </summary>
    /// <remarks>
    /// This method overrides the <see cref="Object.Equals"/> method.
    /// </remarks>
    public override bool Equals(object o)
    {
      // Reference equality. The == and != operators below compare elements and return a new
      // ATArray, not a bool, so this is the only identity test.
      return base.Equals(o);
    }

    /// <summary>
    /// Returns a string representation of this ATArray object using a default formatting.
    /// </summary>
    /// <remarks>
    /// This method overrides the <see cref="Object.ToString"/> method.
    /// </remarks>
    public override string ToString()
    {
      // Formats the array through the host's string-format function rather than in managed code.
      ATVar var;

      // The format function takes a fixed-width argument list: the format, this array, and then
      // ATVar.None for each unused slot.
      var = ABHost.CallFunction(AFStr.FnStrFormat, new ATVar[] {
        new ATVar(AFStr.DefaultFormat),
        new ATVar(this),
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None,
        ATVar.None });

      return var.GetString();
    }

    /// <summary>
    /// Gets or sets the value of the float at position <paramref name="index"/> in this ATArray object.
    /// </summary>
    /// <exception cref="IndexOutOfRangeException">Thrown when <paramref name="index"/> is negative or
    /// it is greater than or equal to the length of the current ATArray object.</exception>
    public float this[int index]
    {
      get 
      {
        // Casting to uint turns a negative index into a very large value, so one comparison
        // rejects both negative and too-large indexes.
        if ((uint)index >= (uint)length)
          throw new IndexOutOfRangeException();

        return array[index];
      }

      set 
      {
        // Same single-compare bounds check as the getter.
        if ((uint)index >= (uint)length)
          throw new IndexOutOfRangeException();

        array[index] = value;
      }
    }


    /// <summary>
    /// Frees the memory used by the C-style array pointet to by the current ATArray object.
    /// </summary>
    /// <remarks>
    /// This method is usful when ATArray object is being used as a local variable. The memory
    /// should be released in the end of the scope into which the variable was decleared. Calling
    /// this method makes the current ATArray object unusble i.e. cannot be accessed.
    /// </remarks>
    public void Free()
    {
      // Calling Free a second time is a no-op, because the pointer is already null.
      if (array != IntPtr.Zero.ToPointer()) {
        ABHost.Free(new IntPtr(array));
        // Clearing the pointer stops the buffer from being released twice. Any later element
        // access dereferences null.
        array = null;
      }
    }

    /// <summary>
    /// Copies the content of the ATArray object provided by <paramref name="source"/> into
    /// the current ATArray object.
    /// </summary>
    public void Copy(ATArray source)
    {
      // Overwrites this buffer in place with this.length elements, so source must hold at least
      // that many.
      float *target = array;

      DotNetHostInterop.CopyArrayToArray(source.array, &target, length);
    }

    /// <summary>
    /// Returns the index of the first valid element in the array.
    /// </summary>
    /// <remarks>
    /// This method returns the index of the first valid element in the array. If all elements
    /// of the array are invalid (i.e. either NaN, ±Inf or value of -1E+10 which represents null) the method
    /// returns the length of the array.
    /// </remarks>
    public int GetFirstValidIndex()
    {
      int i;
      float *arr;

      arr = array;
      // Skips leading elements that are the null marker, NaN or ±Inf. For example, [-1e10, NaN, 5,
      // 7] gives 2, and an empty array gives 0.
      for (i = 0; i < length; i++) {
        if (*arr != ATFloat.Null && !float.IsNaN(*arr) && !float.IsInfinity(*arr)) break;

        arr++;
      }

      return i;
    }


    /// <summary>
    /// Sets the value of all elements of the current ATArray object to the value <paramref name="f"/>.
    /// </summary>
    public void Fill(float f)
    {
      // The instance methods from here on work in place: the result pointer is this object's own
      // buffer.
      float *res = array;

      DotNetHostInterop.SetArrayToFloat(f, &res, length);
    }

    /// <summary>
    /// Sets the value of <paramref name="count"/> first elements of the current ATArray object to 
    /// the value of <paramref name="f"/>.
    /// </summary>
    /// <exception cref="ArgumentOutOfRangeException">Thrown when <paramref name="count"/> parameter is
    /// negative.</exception>
    public void Fill(float f, int count)
    {
      // A count of zero returns before the sign check, so Fill(f, 0) never throws.
      if (count == 0)
        return;

      // Only a negative count throws. A count larger than the array is clamped below.
      if (count < 0)
        throw new ArgumentOutOfRangeException("count");
                    
      float *res = array;
      // Writes min(length, count) elements. For example, length 10 with count 25 fills 10, and
      // count 3 fills the first 3.
      DotNetHostInterop.SetArrayToFloat(f, &res, length >= count ? count : length);
    }


    /// <summary>
    /// This method replaces all occurences of null value in the current ATArray object with 0.
    /// </summary>
    public void Nz()
    {
      float *res = array;

      // The source and the result are the same buffer, so null elements become 0 in place.
      DotNetHostInterop.ExtraArrayFloat(array, 0f, &res, length);
    }

    /// <summary>
    /// This method replaces all occurences of null value in the current ATArray object with
    /// specified value of <paramref name="f"/>.
    /// </summary>
    public void Nz(float f)
    {
      // Replacing nulls with the null marker would leave them unchanged, so that value is
      // rejected.
      if (f == ATFloat.Null)
        throw new ArgumentOutOfRangeException("f", "Nz function cannot be called with null value.");

      float *res = array;
      DotNetHostInterop.ExtraArrayFloat(array, f, &res, length);
    }

    /// <summary>
    /// Calculates absolute value of all elements of the current ATArray object.
    /// </summary>
    public void Abs()
    {
      float *res = array;

      DotNetHostInterop.ExtraArrayCopy(array, &res, length);    
    }


    /// <summary>
    /// Elementwise adds all elements of the current ATArray object and the float value of <paramref name="f"/>.
    /// </summary>
    public ATArray Add(float f)
    {                  
      // The instance arithmetic methods overwrite this buffer and return this so that calls can be
      // chained. The operators allocate a new array instead.
      float *res = array;

      DotNetHostInterop.AddArrayAndFloat(array, f, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise adds all elements of the current ATArray object and the corresponding elements of ATArray object
    /// <paramref name="a"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray Add(ATArray a)
    {
      float *res = array;

      // Only this.length is passed, so a must be at least as long as this array.
      DotNetHostInterop.AddTwoArrays(array, a.array, &res, length);
      return this;
    }


    /// <summary>
    /// Elementwise subtracts from all elements of the current ATArray object the float value
    /// of <paramref name="f"/>.
    /// </summary>
    public ATArray Sub(float f)
    {
      float *res = array;

      DotNetHostInterop.SubArrayAndFloat(array, f, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise subtracts from all elements of the current ATArray object the corresponding
    /// elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray Sub(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.SubTwoArrays(array, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise subtracts all elements of the current ATArray object from the float 
    /// value <paramref name="f"/>.
    /// </summary>
    public ATArray SubRev(float f)
    {
      float *res = array;

      // Computes f - element, the reverse of Sub(float).
      DotNetHostInterop.SubFloatAndArray(array, f, &res, length);
      return this;
    }


    /// <summary>
    /// Elementwise multiplies all elements of the current ATArray object by the float value of <paramref name="f"/>.
    /// </summary>
    public ATArray Mul(float f) 
    {
      float *res = array;

      DotNetHostInterop.MultArrayAndFloat(array, f, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise multiplies all elements of the current ATArray object by the corresponding elements of the 
    /// ATArray object <paramref name="a"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray Mul(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.MultTwoArrays(array, a.array, &res, length);
      return this;
    }


    /// <summary>
    /// Elementwise divides all elements of the current
    /// ATArray object by the float value of <paramref name="f"/>.
    /// </summary>
    public ATArray Div(float f)
    {
      float *res = array;

      DotNetHostInterop.DivArrayAndFloat(array, f, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise divides all elements of the current ATArray object by the corresponding elements of 
    /// the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray Div(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.DivTwoArrays(array, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Elementwise divides the float value of <paramref name="f"/> by all elements of the current
    /// ATArray object.
    /// </summary>
    public ATArray DivRev(float f)
    {
      float *res = array;

      // Computes f / element, the reverse of Div(float).
      DotNetHostInterop.DivFloatAndArray(array, f, &res, length);
      return this;
    }


    /// <summary>
    /// Elementwise calculates the remainder from division of all elements of the current ATArray 
    /// object by the value of <paramref name="f"/>.
    /// </summary>
    public ATArray Mod(float f)
    {
      // A null divisor makes every element null.
      if (f == ATFloat.Null)
        this.Fill(ATFloat.Null);
      else
        for (int i = 0; i < length; i++) {
          // A null element stays null instead of being reduced by %.
          if (array[i] == ATFloat.Null)
            array[i] = ATFloat.Null;
          else
            array[i] = array[i] % f;
        }
      
      return this;
    }

    /// <summary>
    /// Elementwise calculates the remainder from division of all elements of the current ATArray 
    /// object by the corresponding elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray Mod(ATArray a)
    {
      // Implemented in managed code so that a null in either operand gives a null result.
      for (int i = 0; i < length; i++) {
        if (a.array[i] == ATFloat.Null || array[i] == ATFloat.Null)
          array[i] = ATFloat.Null;
        else
          array[i] = array[i] % a.array[i];
      }
      return this;
    }


    /// <summary>
    /// Tests for equality one by one all elements of the current ATArray object with corresponding
    /// elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for equal elements and 0 for unequal elements of both ATArray object.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsEQ(ATArray a)
    {
      float *res = array;

      // The comparison methods replace each element with its 0/1 result in place, so the original
      // values are lost.
      DotNetHostInterop.CompEQTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests for equality one by one all elements of the current ATArray object with the
    /// float value of <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is equal to the value of <paramref name="f"/> and
    /// 0 for those which value is different.
    /// </returns>
    public ATArray IsEQ(float f)
    {
      float *res = array;

      DotNetHostInterop.CompEQArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests for inequality one by one all elements of the current ATArray object with corresponding
    /// elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for unequal elements and 0 for equal elements of both ATArray object.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsNEQ(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.CompNEQTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests for inequality one by one all elements of the current ATArray object with the
    /// float value of <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is not equal to the value of <paramref name="f"/> and
    /// 0 for those which value is equal.
    /// </returns>
    public ATArray IsNEQ(float f)
    {
      float *res = array;

      DotNetHostInterop.CompNEQArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests whether all elements of the current ATArray object are greater the 
    /// corresponding elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater than the 
    /// value of corresponding element of <paramref name="a"/> and
    /// otherwise returns 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsGT(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.CompGTTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests whether all elements of the current ATArray object are greater the 
    /// <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater than the 
    /// <paramref name="f"/>, in otherwise case it returns 0.
    /// </returns>
    public ATArray IsGT(float f)
    {
      float *res = array;

      DotNetHostInterop.CompGTArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests whether all elements of the current ATArray object are greater or equal the 
    /// corresponding elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater or equal the 
    /// value of corresponding element of <paramref name="a"/> and
    /// otherwise returns 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsGTE(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.CompGTETwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests whether all elements of the current ATArray object are greater or equal the 
    /// <paramref name="f"/>..
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater or equal than the 
    /// <paramref name="f"/>, in otherwise case it returns 0.
    /// </returns>
    public ATArray IsGTE(float f)
    {
      float *res = array;

      DotNetHostInterop.CompGTEArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests whether all elements of the current ATArray object are lower than the 
    /// corresponding elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is lower than the 
    /// value of corresponding element of <paramref name="a"/> and
    /// otherwise returns 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsLT(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.CompLTTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests whether all elements of the current ATArray object are lower than the 
    /// <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is less than the 
    /// <paramref name="f"/>, in otherwise case it returns 0.
    /// </returns>
    public ATArray IsLT(float f)
    {
      float *res = array;

      DotNetHostInterop.CompLTArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests whether all elements of the current ATArray object are lower or equal the 
    /// corresponding elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is lower or equal the 
    /// value of corresponding element of <paramref name="a"/> and
    /// otherwise returns 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    public ATArray IsLTE(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.CompLTETwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests whether values of all elements of the current ATArray object are less or equal than  
    /// <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is less or equal than 
    /// <paramref name="f"/>, in otherwise case it returns 0.
    /// </returns>
    public ATArray IsLTE(float f)
    {
      float *res = array;

      DotNetHostInterop.CompLTEArrayAndFloat(res, f, &res, length);
      return this;
    }


    /// <summary>
    /// Tests values of elements of the ATArray object <paramref name="a"/> and the current ATArray object.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which has non-zero threshold value in both arrays and
    /// 0 in all of the other cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public ATArray And(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.BoolAndTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests values of elements of the current ATArray object and boolean value <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns (depending on the <paramref name="f"/>) this ATArray object if 
    /// <paramref name="f"/> is true or ATArray object cleared to 0 if <paramref name="f"/>
    /// is false.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public ATArray And(float f)
    {
      float *res = array;

      // ATFloat.IsTrue decides the scalar's truth. If it is true, the elements are converted to
      // 0/1 truth values; if it is false, all elements become 0.
      if (ATFloat.IsTrue(f))
        DotNetHostInterop.BoolCopyArrayToArray(array, &res, length);
      else
        DotNetHostInterop.SetArrayToFloat(0f, &res, length);
      
      return this;
    }


    /// <summary>
    /// Tests values of elements of the ATArray object <paramref name="a"/> and the current ATArray object.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of any of arrays which have non-zero threshold value hence this method
    /// returns 0 only when elements of both arrays have zero threshold value.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a"/>
    /// does not match length of the current ATArray object.</exception>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public ATArray Or(ATArray a)
    {
      float *res = array;

      DotNetHostInterop.BoolOrTwoArrays(res, a.array, &res, length);
      return this;
    }

    /// <summary>
    /// Tests values of elements of the current ATArray object and boolean value of <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns ATArray object full of 1 (with the same length as this object) if 
    /// <paramref name="f"/> is true or returns this object if <paramref name="f"/> is false.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public ATArray Or(float f)
    {
      float *res = array;

      // If the scalar is true, every element becomes 1; otherwise the elements are converted to
      // 0/1 truth values.
      if (ATFloat.IsTrue(f))
        DotNetHostInterop.SetArrayToFloat(1f, &res, length);
      else
        DotNetHostInterop.BoolCopyArrayToArray(array, &res, length);

      return this;
    }

 
    /// <summary>
    /// Performs addition operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator +(ATArray a, float f)
    {
      // The operators never modify their operands. Each returns a new array that takes ownership
      // of the buffer the host allocated into res.
      float *res;

      DotNetHostInterop.AddArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs addition operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator +(float f, ATArray a)
    {
      float *res;

      // Addition is commutative, so the float-first form reuses the array-first helper.
      DotNetHostInterop.AddArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs addition operation on ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/>.
    /// </summary>
    public static ATArray operator +(ATArray a1, ATArray a2)
    {
      float *res;
      
      // The result length is taken from a1 alone, so a2 must be at least as long as a1.
      DotNetHostInterop.AddTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs substraction operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator -(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.SubArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs substraction operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator -(float f, ATArray a)
    {
      float *res;
      
      // Argument order differs from the call in the binary - operator: this helper computes f -
      // element.
      DotNetHostInterop.SubFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs substraction operation on ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/>.
    /// </summary>
    public static ATArray operator -(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.SubTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs multiplication operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator *(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.MultArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs multiplication operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator *(float f, ATArray a)
    {
      float *res;

      DotNetHostInterop.MultArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs multiplication operation on ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/>.
    /// </summary>
    public static ATArray operator *(ATArray a1, ATArray a2)
    {
      float *res;
      
      DotNetHostInterop.MultTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs division operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator /(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.DivArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs division operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    public static ATArray operator /(float f, ATArray a)
    {
      float *res;
      
      // Computes f / element.
      DotNetHostInterop.DivFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs division operation on ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/>.
    /// </summary>
    public static ATArray operator /(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.DivTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs modulus operation on ATArray object <paramref name="a"/> and float 
    /// <paramref name="f"/>.
    /// </summary>
    /// <remarks>
    /// A null value in the ATArray is represented by -1E+10f and not by the NaN constant
    /// from .NET framework. Functions that use containers with null values should check container values
    /// for -1E+10f rather than <see cref="Single.IsNaN"/> method.
    /// </remarks>
    public static ATArray operator %(ATArray a, float f)
    {
      // Managed code keeps null propagation: a null divisor gives an array filled with the null
      // marker.
      ATArray res;

      if (f == ATFloat.Null) 
        res = new ATArray(ATFloat.Null);
      else {
        // Result buffer with the host-chosen length; the loop writes a.length elements into it, so
        // the two lengths are expected to agree.
        res = new ATArray();
        for (int i = 0; i < a.length; i++) {
          // A null element stays null in the result.
          if (a.array[i] == ATFloat.Null)
            res.array[i] = ATFloat.Null;
          else
            res.array[i] = a.array[i] % f;
        } 
      }

      return res;
    }

    /// <summary>
    /// Performs modulus operation on ATArray object <paramref name="a1"/> and ATArray object 
    /// <paramref name="a2"/>.
    /// </summary>
    /// <remarks>
    /// A null value in the ATArray is represented by -1E+10f and not by the NaN constant
    /// from .NET framework. Functions that use containers with null values should check container values
    /// for -1E+10f rather than <see cref="Single.IsNaN"/> method.
    /// </remarks>
    public static ATArray operator %(ATArray a1, ATArray a2)
    {
      // The result takes the host-chosen length, and the loop writes a1.length elements into it.
      ATArray res = new ATArray();

      for (int i = 0; i < a1.length; i++) {
        // A null in either operand gives a null result.
        if (a1.array[i] == ATFloat.Null || a2.array[i] == ATFloat.Null) 
          res.array[i] = ATFloat.Null;
        else
          res.array[i] = a1.array[i] % a2.array[i];
      }         

      return res;
    }


    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: element of <paramref name="a"/> &lt; <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is less than the value of 
    /// <paramref name="f"/> and 0 in all others cases.
    /// </returns>
    public static ATArray operator <(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompLTArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: <paramref name="f"/> &lt; element of <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater than the value of 
    /// <paramref name="f"/> and 0 in all others cases.
    /// </returns>
    public static ATArray operator <(float f, ATArray a)
    {
      float *res;

      // Uses a separate helper so that the result is f < element, not element < f.
      DotNetHostInterop.CompLTFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and <paramref name="a2"/>
    /// in the following manner: element of <paramref name="a1"/> &lt; corresponding element of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value of any element of the ATArray object <paramref name="a2"/> is
    /// greater than the value of corresponding element of ATArray object 
    /// <paramref name="a1"/> and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of ATArray object <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator <(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.CompLTTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }
    
    
    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float
    /// <paramref name="f"/> in the following manner: element of <paramref name="a"/> &gt; <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater than the value of <paramref name="f"/> and
    /// 0 in all others cases.
    /// </returns>
    public static ATArray operator >(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompGTArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: <paramref name="f"/> &gt; element of <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is less than the value of 
    /// <paramref name="f"/> and 0 in all others cases.
    /// </returns>
    public static ATArray operator >(float f, ATArray a)
    {
      float *res;

      // Computes f > element.
      DotNetHostInterop.CompGTFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }


    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and <paramref name="a2"/>
    /// in the following manner: element of <paramref name="a1"/> &gt; corresponding element of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value of any element of the ATArray object 
    /// <paramref name="a2"/> is lower than the value of corresponding element of ATArray object 
    /// <paramref name="a1"/> and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of ATArray object <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator >(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.CompGTTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs test of all elements of ATArray object <paramref name="a"/> and the float 
    /// <parmaref name="f"/> in the following manner: element of <paramref name="a"/> &lt;= <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is lower or equal than the value of 
    /// <paramref name="f"/> and 0 for all others cases.
    /// </returns>
    public static ATArray operator <=(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompLTEArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <parmaref name="f"/> in the following manner: <paramref name="f"/> &lt;= element of <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater or equal than the value of 
    /// <paramref name="f"/> and 0 for all others cases.
    /// </returns>
    public static ATArray operator <=(float f, ATArray a)
    {
      float *res;

      // Computes f <= element.
      DotNetHostInterop.CompLTEFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and <paramref name="a2"/>
    /// in the following manner: element of <paramref name="a1"/> &lt;= corresponding element of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value of any element of the ATArray object 
    /// <paramref name="a2"/> is lower or equal than the value of corresponding element of ATArray object 
    /// <paramref name="a1"/> and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of ATArray object <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator <=(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.CompLTETwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs test of all elements of ATArray object <paramref name="a"/> and the float 
    /// <parmaref name="f"/> in the following manner: element of <paramref name="a"/> &gt;= <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is greater or equal than the value of 
    /// <paramref name="f"/> and 0 for all others cases.
    /// </returns>
    public static ATArray operator >=(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompGTEArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <parmaref name="f"/> in the following manner: <paramref name="f"/> &gt;= element of <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value is lower or equal than the value of 
    /// <paramref name="f"/> and 0 for all others cases.
    /// </returns>
    public static ATArray operator >=(float f, ATArray a)
    {
      float *res;

      // Computes f >= element.
      DotNetHostInterop.CompGTEFloatAndArray(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and <paramref name="a2"/>
    /// in the following manner: element of <paramref name="a1"/> &gt;= corresponding element of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements which value of any element of the ATArray object 
    /// <paramref name="a2"/> is lower or equal than the value of corresponding element of ATArray object 
    /// <paramref name="a1"/> and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of ATArray object <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator >=(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.CompGTETwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: this object's element == <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is equal the 
    /// given value and 0 in all others cases.
    /// </returns>
    public static ATArray operator ==(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompEQArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: <paramref name="f"/> == this object's element.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is equal the 
    /// <paramref name="f"/> and 0 in all others cases.
    /// </returns>
    public static ATArray operator ==(float f, ATArray a)
    {
      float *res;

      // Equality is symmetric, so the array-first helper is reused.
      DotNetHostInterop.CompEQArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/> in the following manner: element of <paramref name="a1"/> == corresponding element
    /// of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is equal the 
    /// corresponding element of the other ATArray object and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator ==(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.CompEQTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: this object's element != <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is not equal the 
    /// given value and 0 in all others cases.
    /// </returns>
    public static ATArray operator !=(ATArray a, float f)
    {
      float *res;

      DotNetHostInterop.CompNEQArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray object <paramref name="a"/> and the float 
    /// <paramref name="f"/> in the following manner: <paramref name="f"/> != this object's element.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is not equal the 
    /// given value and 0 in all others cases.
    /// </returns>
    public static ATArray operator !=(float f, ATArray a)
    {
      float *res;

      // Inequality is symmetric, so the array-first helper is reused.
      DotNetHostInterop.CompNEQArrayAndFloat(a.array, f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs test of all elements of the ATArray objects <paramref name="a1"/> and 
    /// <paramref name="a2"/> in the following manner: element of <paramref name="a1"/> != corresponding element
    /// of <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for elements of that ATArray object which value is not equal the 
    /// corresponding element of the other ATArray object and 0 in all others cases.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    public static ATArray operator !=(ATArray a1, ATArray a2)
    {
      float *res;
      
      DotNetHostInterop.CompNEQTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs logical 'AND' operation on all elements of the ATArray object <paramref name="a"/> and the boolean 
    /// value <paramref name="b"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 0 if <paramref name="b"/> is false 
    /// or objects of the ATArray object <paramref name="a"/> if 
    /// <paramref name="b"/> is true.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator &(ATArray a, bool b)
    {
      float *res;

      // A false bool gives all zeros; a true bool gives the truth values of a as 0/1.
      if (!b) 
        DotNetHostInterop.SetArrayToFloat(0f, &res, a.length);
      else
        DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);    
    
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs logical 'AND' operation on all elements of the ATArray object <paramref name="a"/> and the boolean 
    /// value <paramref name="b"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 0 if <paramref name="b"/> is false 
    /// or objects of the ATArray object <paramref name="a"/> if 
    /// <paramref name="b"/> is true.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator &(bool b, ATArray a)
    {
      // Logical AND is symmetric, so this delegates to the array-first overload.
      return a & b;
    }


    /// <summary>
    /// Performs logical 'AND' operation on all elemnents of the ATArray object <paramref name="a"/> and the float
    /// value <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 0 if the value of <paramref name="f"/> is not true (0, NaN, 
    /// ±Inf) or objects of the ATArray object <paramref name="a"/> if 
    /// value of <paramref name="f"/> is true.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator &(ATArray a, float f)
    {
      float *res;

      // The truth values of a are computed first and then overwritten with zeros when f is 0, the
      // null marker or NaN.
      DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);
      if (f == 0 || f == ATFloat.Null || float.IsNaN(f)) 
        DotNetHostInterop.SetArrayToFloat(0f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs logical 'AND' operation on all elements of the ATArray object <paramref name="a"/> and the float
    /// value <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 0 if the value of <paramref name="f"/> is not true (0, NaN, 
    /// ±Inf) or objects of the ATArray object <paramref name="a"/> if 
    /// value of <paramref name="f"/> is true.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator &(float f, ATArray a)
    {
      float *res;

      if (f == 0 || f == ATFloat.Null || float.IsNaN(f))
        DotNetHostInterop.SetArrayToFloat(0f, &res, a.length);
      else
        DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);

      return new ATArray(res, a.length);
    }
    

    /// <summary>
    /// Performs logical 'AND' operation on all elements of ATArrays objects <paramref name="a1"/>
    /// and <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for the elements of both arrays which threshold value is true 
    /// (non-zero, i.e. different from 0, NaN, ±Inf), all other cases are considered false 
    /// in boolean context and causes to return 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator &(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.BoolAndTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs logical 'OR' operation on all elements of the ATArray object <paramref name="a"/> and the boolean 
    /// value <paramref name="b"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 1 if the value of <paramref name="b"/> is true;
    /// in otherwiese case it returns ATArray object <paramref name="a"/> unchanged.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator |(ATArray a, bool b)
    {
      float *res;

      // A true bool gives all ones; a false bool gives the truth values of a.
      if (b) 
        DotNetHostInterop.SetArrayToFloat(1f, &res, a.length);
      else 
        DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);

      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs logical 'OR' operation on all elements of the ATArray object <paramref name="a"/> and the boolean 
    /// value <paramref name="b"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 1 if the value of <paramref name="b"/> is true;
    /// in otherwiese case it returns ATArray object <paramref name="a"/> unchanged.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator |(bool b, ATArray a)
    {
      // Delegates to the array-first overload.
      return a | b;
    }


    /// <summary>
    /// Performs logical 'OR' operation on all elements of the ATArray object <paramref name="a"/> and the float
    /// value <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 1 if the value of <paramref name="f"/> is true; 
    /// in otherwiese case it returns ATArray object <paramref name="a"/> unchanged.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator |(ATArray a, float f)
    {
      float *res;

      // The truth values of a are computed first and replaced by ones when f is neither 0, nor the
      // null marker, nor NaN.
      DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);
      if (f != 0 && f != ATFloat.Null && !float.IsNaN(f)) 
        DotNetHostInterop.SetArrayToFloat(1f, &res, a.length);
      return new ATArray(res, a.length);
    }

    /// <summary>
    /// Performs logical 'OR' operation on all elements of the ATArray object <paramref name="a"/> and the float
    /// value <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns an ATArray object full of 1 if the value of <paramref name="f"/> is true; 
    /// in otherwiese case it returns ATArray object <paramref name="a"/> unchanged.
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator |(float f, ATArray a)
    {
      float *res;

      if (f != 0 && f != ATFloat.Null && !float.IsNaN(f)) 
        DotNetHostInterop.SetArrayToFloat(1f, &res, a.length);
      else 
        DotNetHostInterop.BoolCopyArrayToArray(a.array, &res, a.length);

      return new ATArray(res, a.length);
    }
     
    
    /// <summary>
    /// Performs logical 'OR' operation on all elements of ATArrays objects <paramref name="a1"/>
    /// and <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for the elements of any of the arrays which threshold value is true 
    /// (non-zero, i.e. different from 0, NaN, ±Inf), 0 is returned only in case of that elements of both arrays are
    /// false at the same time (zero, NaN, ±Inf) 
    /// in boolean context and causes to return 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator |(ATArray a1, ATArray a2)
    {
      float *res;

      DotNetHostInterop.BoolOrTwoArrays(a1.array, a2.array, &res, a1.length);
      return new ATArray(res, a1.length);
    }


    /// <summary>
    /// Performs logical 'exclusive OR' operation on all elements of the ATArray object <paramref name="a"/> 
    /// and the float value 
    /// <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 if exactly one (just one) of the value of <paramref name="f"/> and corresponding a
    /// element of the ATArray object <paramref name="a"/> is true (0, 
    /// NaN, ±Inf).
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator ^(ATArray a, float f)
    {
      ATArray res;

      res = new ATArray();
      // A null scalar makes the whole result null.
      if (f == ATFloat.Null)
        res.Fill(ATFloat.Null);
      else
        if (f != 0 && !float.IsNaN(f))
          for (int i = 0; i < a.length; i++) {
            // With a true f, each non-null element is inverted: non-zero becomes 0 and zero
            // becomes 1.
            if (a.array[i] == ATFloat.Null)
              res.array[i] = ATFloat.Null;
            else if (a.array[i] != 0) 
              res.array[i] = 0;
            else
              res.array[i] = 1;
          }
        else 
          for (int i = 0; i < a.length; i++) {
            // A false f (0 or NaN) maps each non-null element to its truth value, 1 for non-zero
            // and 0 for zero.
            if (a.array[i] == ATFloat.Null)
              res.array[i] = ATFloat.Null;
            else
              if (a.array[i] != 0) 
                res.array[i] = 1;
              else
                res.array[i] = 0;
          }        
      
      return res;
    }

    /// <summary>
    /// Performs logical 'exclusive OR' operation on all elements of the ATArray object <paramref name="a"/> 
    /// and the float value 
    /// <paramref name="f"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 if exactly one (just one) of the value of <paramref name="f"/> and corresponding a
    /// element of the ATArray object <paramref name="a"/> is true (non-zero, i.e. 0, 
    /// NaN, ±Inf).
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator ^(float f, ATArray a)
    {
      // XOR is symmetric, so this delegates to the array-first overload.
      return a ^ f;
    }

    /// <summary>
    /// Performs logical 'exclusive OR' operation on all elements of the ATArray objects <paramref name="a1"/>
    /// and <paramref name="a2"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for the elements of the arrays where just one of the corresponding elements is false 
    /// (non-zero, i.e. 0, NaN, ±Inf), other cases are mapped to return 0.
    /// </returns>
    /// <exception cref="InvalidOperationException">Thrown when length of <paramref name="a2"/>
    /// does not match length of the ATArray object <paramref name="a1"/>.</exception>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator ^(ATArray a1, ATArray a2)
    {
      // The result takes the host-chosen length, and the loop writes a1.length elements into it.
      ATArray res = new ATArray();

      for (int i = 0; i < a1.length; i++) {
        // A null in either operand gives a null result.
        if (a1.array[i] == ATFloat.Null || a2.array[i] == ATFloat.Null)
          res.array[i] = ATFloat.Null;
        else if (a1.array[i] != 0 && a2.array[i] != 0 || a1.array[i] == 0 && a2.array[i] == 0)
          res.array[i] = 0;
        else
          res.array[i] = 1;
      }

      return res;
    }

    
    /// <summary>
    /// Performs logical 'NOT' operation on all elements of the ATArray object <paramref name="a"/>.
    /// </summary>
    /// <returns>
    /// The method returns 1 for the elements of the <paramref name="a"/> which are zero, 
    /// otherwise returns 0. So this is opposite result of the "plain" cast of the array to boolean type. 
    /// </returns>
    /// <remarks>
    /// The meaning of zero/non-zero ifs explained in detail in chapter 5.2 of the AFL Reference.            
    /// </remarks>
    public static ATArray operator !(ATArray a)
    {
      float *res;

      DotNetHostInterop.BoolNegArray(a.array, &res, a.length);
      return new ATArray(res, a.length);
    }

    
    /// <summary>
    /// Increments the value of all elements of the ATArray object <paramref name="a"/> by 1.
    /// </summary>
    public static ATArray operator ++(ATArray a)
    {
      // Returns a new array; the operand itself is not changed.
      return a + 1f;
    }

    /// <summary>
    /// Decrements the value of all elements of the ATArray object <paramref name="a"/> by 1.
    /// </summary>
    public static ATArray operator --(ATArray a)
    {
      return a - 1f;
    }


    /// <summary>
    /// Changes the sign of all elements of the ATArray object <paramref name="a"/> to the opposite sign.
    /// </summary>
    public static ATArray operator -(ATArray a)
    {
      // Negation is done as multiplication by -1, so nulls are handled by the multiply helper.
      return a * -1f;
    }


    /// <summary>
    /// Performs explicit cast of the float <paramref name="f"/> to an ATArray object with all
    /// elements initialized to value of <paramref name="f"/>.
    /// </summary>
    public static explicit operator ATArray(float f)
    {
      return new ATArray(f);
    }

    /// <summary>
    /// Performs explicit cast of the ATFloat <paramref name="f"/> to an ATArray object with all
    /// elements initialized to value of <paramref name="f"/>.
    /// </summary>
    public static explicit operator ATArray(ATFloat f)
    {
      return new ATArray(f.Value);
    }

    /// <summary>
    /// Performs explicit cast of an ATArray object to an array of floats.
    /// </summary>
    /// <returns>
    /// The method returns a new float array containing copy of elements of the ATArray object
    /// <paramref name="a"/>.
    /// </returns>
    public static explicit operator float[](ATArray a)
    {
      float *fa;
      float[] f;

      // The managed array is sized from a.length, so it always matches the source.
      f = new float[a.length];
      // Pinning keeps the garbage collector from moving f while the host writes through the raw
      // pointer.
      fixed(float *mem = f) {  
        fa = mem;
        DotNetHostInterop.CopyArrayToArray(a.array, &fa, a.length);
      }

      return f;
    }

    /// <summary>
    /// Performs explicit cast of an array of floats to an ATArray object.
    /// </summary>
    /// <returns>
    /// The method returns a new ATArray object containing copy of elements of the float array
    /// <paramref name="fa"/>.
    /// </returns>
    /// <exception cref="InvalidCastException">Thrown when size or rank of the array do not match.</exception>
    public static explicit operator ATArray(float[] fa)
    {
      ATArray a;
      float *mem;

      a = new ATArray();
      mem = a.array;
      // The length must equal the host-chosen length exactly. The freshly allocated buffer is
      // released before throwing so that it does not leak.
      if (fa.Length != a.length || fa.Rank != 1) {
        a.Free();
        throw new InvalidCastException("Cannot cast float[] to ATArray. Size or rank of the float array do not match.");
      }
      // The managed source is pinned for the duration of the native copy.
      fixed(float *f = fa) {  
        DotNetHostInterop.CopyArrayToArray(f, &mem, a.length);
      }

      return a;
    }


    /// <summary>
    /// Performs explicit cast of an ATArray object to an array of doubles.
    /// </summary>
    /// <returns>
    /// The method returns a new double array containing elements of the ATArray object
    /// <paramref name="a"/>.
    /// </returns>
    public static explicit operator double[](ATArray a)
    {
      double[] da;
      float *source;
      double *target;

      source = a.array;
      da = new double[a.length];
      fixed(double *fmem = da) {  
        target = fmem;
        // Widens each float to double, one element at a time, in managed code.
        for (int i = 0; i < a.length; i++) {
          *target = *source;
          source++;
          target++;
        }
      }

      return da;
    }

    /// <summary>
    /// Performs explicit cast of an array of doubles to an ATArray object.
    /// </summary>
    /// <returns>
    /// The method returns a new ATArray object containing copy of elements of the double array
    /// <paramref name="da"/>.
    /// </returns>
    /// <exception cref="InvalidCastException">Thrown when size or rank of the array do not match.</exception>
    public static explicit operator ATArray(double[] da)
    {
      ATArray a;
      float *s;

      a = new ATArray();
      // Same exact-length rule as the float[] cast; the host buffer is released before the
      // exception.
      if (da.Length != a.length || da.Rank != 1) {
        a.Free();
        throw new InvalidCastException("Cannot cast double[] to ATArray. Size or rank of the double array do not match.");
      }
      s = a.array;
      for (int i = 0; i < a.length; i++) {
        *s = (float) da[i];
        s++;
      }

      return a;
    }
    

    /// <summary>
    /// Converts a native ATArray (holding Julian dates only !) 
    /// into array of .NET DateTime objects.
    /// </summary>
    /// <returns>
    /// The array of .NET DateTime objects, which represents converted
    /// array of Julian dates from AB, and can be directly processed by
    /// Microsoft Excel.
    /// </returns>
    public static DateTime[] ABDateTimeToDateTime(ATArray a) 
    {
      ATArray dateNum, timeNum;
      DateTime[] dt;
      float *v;
      int i, d, t;

    
      v = a.array;
      dateNum = AFDate.DateTimeConvert(DateTimeFormat.DateTimeToDateNum, a);
      timeNum = AFDate.DateTimeConvert(DateTimeFormat.DateTimeToTimeNum, a);
      dt = new DateTime[a.length];
      for (i = 0; i < a.length; i++) {
        // Null, NaN and ±Inf elements are skipped, so their slots keep the default DateTime value.
        if (*v != ATFloat.Null && !float.IsNaN(*v) && !float.IsInfinity(*v)) {
          // The DateNum is (year-1900)*10000 + month*100 + day. For example, 1240315 gives
          // y=12403, which is year 124+1900=2024, month 3 and day 15.
          d = (int) dateNum[i];
          int y = d / 100;
          // The TimeNum is hour*10000 + minute*100 + second. For example, 143005 gives th=143,
          // which is hour 14, minute 30 and second 5.
          t = (int) timeNum[i];
          int th =  t / 100;
          dt[i] = new DateTime(y / 100 + 1900, y % 100, d % 100, th / 100, th % 100, t % 100);
        }
        v++;
      }

      return dt;
    }


    /// <summary>
    /// Converts a native ATArray (holding DateNums only !) 
    /// into array of .NET DateTime objects.
    /// </summary>
    /// <returns>
    /// The array of .NET DateTime objects, which represents converted
    /// array of DateNums from AB, and can be directly processed by
    /// Microsoft Excel.
    /// </returns>
    public static DateTime[] ABDateNumToDateTime(ATArray a) 
    {
      DateTime[] dt;
      float *v;
      int i, d;

    
      v = a.array;
      dt = new DateTime[a.length];
      for (i = 0; i < a.length; i++) {
        // Invalid elements leave the default DateTime value in their slot.
        if (*v != ATFloat.Null && !float.IsNaN(*v) && !float.IsInfinity(*v)) {
          // For example, 1240315 decodes to 2024-03-15, as in ABDateTimeToDateTime.
          d = (int) *v;
          int y = d / 100;
          dt[i] = new DateTime(1900 + y / 100, y % 100, d % 100);
        }
        v++;
      }

      return dt;
    }


    /// <summary>
    /// Converts a native ATArray into array of .NET TimeSpan objects.
    /// </summary>
    /// <returns>
    /// The array of .NET TimeSpan objects, which represents converted
    /// array of TimeNums from AB, and can be directly processed by
    /// Microsoft Excel.
    /// </returns>
    public static TimeSpan[] ABTimeNumToTimeSpan(ATArray a) 
    {
      TimeSpan[] ts;
      float *v;
      int i, t;

    
      v = a.array;
      ts = new TimeSpan[a.length];
      for (i = 0; i < a.length; i++) {
        // Invalid elements leave TimeSpan.Zero in their slot.
        if (*v != ATFloat.Null && !float.IsNaN(*v) && !float.IsInfinity(*v)) {
          // For example, 143005 decodes to 14:30:05.
          t = (int) *v;
          int h = t / 100;
          ts[i] = new TimeSpan(h / 100, h % 100, t % 100);
        }
        v++;
      }

      return ts;
    }


    /// <summary>
    /// Conversion function from System.TimeSpan to TimeNum.
    /// </summary>
    public static ATArray TimeSpanToABTimeNum(TimeSpan[] ts) 
    {
      ATArray a;
      float *v;

      a = new ATArray();
      // The input length must equal the host-chosen length; the allocation is freed before
      // throwing.
      if (ts.Length != a.length || ts.Rank != 1) {
        a.Free();
        throw new InvalidOperationException("Cannot cast TimeSpan[] to ATArray. Size or rank of the TimeSpan array do not match.");
      }
      v = a.array;
      for (int i = 0; i < ts.Length; i++) {
        *v = ts[i].Hours * 10000 + ts[i].Minutes * 100 + ts[i].Seconds;
        v++;
      }

      return a;
    }

    /// <summary>
    /// Conversion function from System.DateTime to TimeNum.
    /// </summary>
    public static ATArray DateTimeToABTimeNum(DateTime[] dt) 
    {
      ATArray a;
      float* v;

      a = new ATArray();
      if (dt.Length != a.length || dt.Rank != 1) {
        a.Free();
        throw new InvalidOperationException("Cannot cast TimeSpan[] to ATArray. Size or rank of the TimeSpan array do not match.");
      }
      v = a.array;
      for (int i = 0; i < dt.Length; i++) {
        *v = dt[i].Hour * 10000 + dt[i].Minute * 100 + dt[i].Second;
        v++;
      }

      return a;
    }

    /// <summary>
    /// Conversion function from System.DateTime to AB (old) DateNum.
    /// </summary>
    public static ATArray DateTimeToABDateNum(DateTime[] dt) 
    {
      ATArray a;
      float* v;

      a = new ATArray();
      if (dt.Length != a.length || dt.Rank != 1) {
        a.Free();
        throw new InvalidOperationException("Cannot cast DateTime[] to ATArray. Size or rank of the DateTime array do not match.");
      }
      v = a.array;
      for (int i = 0; i < dt.Length; i++) {
        *v = (dt[i].Year - 1900) * 10000 + dt[i].Month * 100 + dt[i].Day;
        v++;
      }

      return a;
    }
  

    /// <summary>
    /// Conversion function from System.DateTime to proper ATArray with DateNums and
    /// TimeNums jointly encoded in one variable.
    /// </summary>
    /// <param name="dt">
    /// An array of System.DateTime values to be converted.
    /// </param>
    /// <returns>
    /// New ATArray with DateNums and TimeNums jointly encoded.
    /// </returns>
    public static ATArray DateTimeToABDateTime(DateTime[] dt) 
    {
      ATArray a, dateNum, timeNum;
      TimeSpan[] ts;

      // Allocated only for the length check. On success it is replaced by the result of the
      // conversion, and this buffer is not freed here.
      a = new ATArray();
      if (dt.Length != a.length || dt.Rank != 1) {
        a.Free();
        throw new InvalidOperationException("Cannot cast DateTime[] to ATArray. Size or rank of the DateTime array do not match.");
      }
      // The time-of-day parts are split off so that the date and time can be encoded separately
      // and then combined by the host.
      ts = new TimeSpan[dt.Length];
      for (int i = 0; i < dt.Length; i++) 
        ts[i] = dt[i].TimeOfDay;
      dateNum = DateTimeToABDateNum(dt);
      timeNum = TimeSpanToABTimeNum(ts);
      // The host merges the date and time numbers into its own joint date/time encoding.
      a = AFDate.DateTimeConvert(DateTimeFormat.DateNumAndTimeNumToDateTime, dateNum, timeNum);

      return a;
    }


    /// <returns>
    /// The ATArrayEnumerator object that can be used to enumerate elements of this ATArray.
    /// </returns>
    IEnumerator IEnumerable.GetEnumerator()
    {
      // Non-generic enumeration, so each element is boxed as an object.
      return new ATArrayEnumerator(this);
    }
  }
}

namespace GarteNo
{
  using System;
  using System.Collections;

  /// <summary>
  /// Enumerator for array datatype.
  /// </summary>
  public class ATArrayEnumerator : IEnumerator
  {
    private readonly ATArray array;
    private int position;

    
    /// <summary>
    /// Creates an instance of ATArrayEnumerator class for specified ATArray.
    /// </summary>
    /// <param name="a">
    /// Array that should be enumerated.
    /// </param>
    public ATArrayEnumerator(ATArray a)
    {
      // Starts before the first element, as IEnumerator requires; Current is invalid until
      // MoveNext has been called.
      position = -1;
      array = a;
    }

    /// <summary>
    /// Move to a next position in the ATArray.
    /// </summary>
    /// <returns>
    /// False if reached the end of array, True otherwise.
    /// </returns>
    public bool MoveNext()
    {
      position++;
      // The length is read on every call, so the enumerator follows the array's current length
      // field.
      return (position < array.length);
    }

    /// <summary>
    /// Move to the start of the array.
    /// </summary>
    public void Reset()
    {
      position = -1;
    }

    /// <summary>
    /// Returns current element of the ATArray.
    /// </summary>
    public object Current
    {
      get
      {
        try {
          // Goes through the bounds-checked indexer, so a position before the start or past the
          // end throws.
          return array[position];
        } catch (IndexOutOfRangeException) {
          // Translated into the exception the IEnumerator contract specifies for an invalid
          // position.
          throw new InvalidOperationException();
        }
      }
    }
  }
}

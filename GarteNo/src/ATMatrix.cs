using System;
using GarteNo.PlugIn;
using GarteNo.PlugIn.Protected;

namespace GarteNo
{
    /// <summary>
    ///     Represents two-dimensional matrix of float values.
    ///     <para>
    ///         The matrix memory is allocated by unmanaged GarteNo and
    ///         holds number of rows and columns followed by the values.
    ///     </para>
    /// </summary>
    public sealed unsafe class ATMatrix
    {
        /// <summary>Number of rows this instance represents.</summary>
        internal int rows;
        /// <summary>Number of columns this instance represents.</summary>
        internal int columns;
        /// <summary>Number of cells this instance represents.</summary>
        /// <remarks>
        ///     This is equal to rows times columns value.
        /// </remarks>
        internal int cells;
        /// <summary>Pointer to unmanaged memory.</summary>
        internal void* matrix;
        /// <summary>Pointer to matrix' values.</summary>
        internal float* values;

        /// <summary>
        ///     Creates matrix this instance will represent.
        /// </summary>
        /// <param name="rows">Number of matrix rows.</param>
        /// <param name="columns">Number of matrix columns.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Both <paramref name="rows"/> and <paramref name="columns"/>
        ///     must be larger than zero.
        /// </exception>
        /// <exception cref="System.OutOfMemoryException">
        ///     GarteNo could not allocate requested amount of memory.
        /// </exception>
        public ATMatrix(int rows, int columns)
        {
            // Zero or negative sizes are rejected before any allocation.
            if (rows <= 0 || columns <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            // The product is not checked for overflow. For example, 65536 x 65536 wraps to 0 in
            // int arithmetic.
            int cells = rows * columns;
            // The block is a header of two ints (rows, columns) followed by the floats. For
            // example, a 3x4 matrix needs 12*4 + 8 = 56 bytes.
            uint bytes = (uint)(cells * sizeof(float) + 2 * sizeof(int));
            void* matrixData;
            DotNetHostInterop.Alloc(
                &matrixData,
                bytes
                );
            // The host signals a failed allocation by leaving the pointer null, which becomes
            // OutOfMemoryException.
            if (matrixData == null)
            {
                throw new OutOfMemoryException();
            }

            this.rows    = rows;
            this.columns = columns;
            this.cells   = cells;
            this.matrix  = matrixData;
            // The values begin after the two-int header. Adding 2 to a float pointer skips 8 bytes
            // because int and float are both 4 bytes wide.
            values       = (float*)matrixData + 2;

            // The header must hold rows then columns, because the void* constructor reads it back
            // in that order.
            int* matrixRows = (int*)matrixData;
            *matrixRows = rows;
            matrixRows++;
            *matrixRows = columns;
            float* valuesPointer = values;
            // Every cell starts at -1E10, the value the arithmetic here treats as null, so a new
            // matrix is all nulls until filled.
            DotNetHostInterop.SetArrayToFloat(
                ATFloat.Null,
                &valuesPointer,
                cells
                );
        }

        /// <summary>
        ///     Creates matrix this instance will represent.
        /// </summary>
        /// <param name="rows">Number of matrix rows.</param>
        /// <param name="columns">Number of matrix columns.</param>
        /// <param name="initialValue">
        ///     Initial value for matrix' memory.
        /// </param>
        /// <remarks>
        ///     All cells of the matrix will contain the
        ///     <paramref name="initialValue"/>.
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Both <paramref name="rows"/> and <paramref name="columns"/>
        ///     must be larger than zero.
        /// </exception>
        /// <exception cref="System.OutOfMemoryException">
        ///     GarteNo could not allocate requested amount of memory.
        /// </exception>
        public ATMatrix(int rows, int columns, float initialValue)
        {
            if (rows <= 0 || columns <= 0)
            {
                throw new ArgumentOutOfRangeException();
            }
            int cells = rows * columns;
            // This is the same layout as the two-argument constructor: 8 header bytes plus 4 bytes
            // per cell.
            uint bytes = (uint)(cells * sizeof(float) + 2 * sizeof(int));
            void* matrixData;
            DotNetHostInterop.Alloc(
                &matrixData,
                bytes
                );
            if (matrixData == null)
            {
                throw new OutOfMemoryException();
            }

            this.rows    = rows;
            this.columns = columns;
            this.cells   = cells;
            this.matrix  = matrixData;
            // The values begin after the two-int header, two float-sized slots into the block.
            values       = (float*)matrixData + 2;

            int* matrixRows = (int*)matrixData;
            *matrixRows = rows;
            matrixRows++;
            *matrixRows = columns;
            float* valuesPointer = values;
            // Unlike the two-argument constructor, the cells start at the caller's value instead
            // of null.
            DotNetHostInterop.SetArrayToFloat(
                initialValue,
                &valuesPointer,
                cells
                );
        }

        /// <summary>Creates this instance as a copy of another.</summary>
        /// <param name="matrix">Matrix to copy to this instance.</param>
        /// <exception cref="System.ArgumentNullException">
        ///     <paramref name="matrix"/> argument was null or does not
        ///     represent valid matrix.
        /// </exception>
        /// <exception cref="System.OutOfMemoryException">
        ///     GarteNo could not allocate requested amount of memory.
        /// </exception>
        public ATMatrix(ATMatrix matrix)
        {
            if (matrix == null)
            {
                throw new ArgumentNullException();
            }
            void* matrixData = null;
            // The size is taken from the source's cell count, so the copy has the same
            // header-plus-values layout.
            uint  bytes      = (uint)(matrix.cells * sizeof(float) + 2 * sizeof(int));
            DotNetHostInterop.Alloc
                (
                &matrixData,
                bytes
                );
            if (matrixData == null)
            {
                throw new OutOfMemoryException();
            }
            rows = matrix.rows;
            columns = matrix.columns;
            cells = matrix.cells;
            this.matrix = matrixData;
            // The values pointer is set from the start of the new block, skipping the two-int
            // header.
            float* pValue = (float*)matrixData;
            pValue += 2;
            values = pValue;
            // The copy starts at the source block's start and copies cells + 2 slots, so the
            // rows/columns header comes across together with the values.
            DotNetHostInterop.CopyArrayToArray
                (
                (float*)matrix.matrix,
                (float**)(&matrixData),
                (cells + 2)
                );
        }

        /// <summary>
        ///     For internal use only.
        /// </summary>
        internal ATMatrix(void* matrix)
        {
            // This wraps an existing host block without copying or taking ownership. The
            // dimensions are read from its two-int header.
            if (matrix == null)
            {
                throw new ArgumentNullException();
            }
            this.matrix  = matrix;
            int* pValues = (int*)matrix;
            rows    = *pValues;
            pValues++;
            columns = *pValues;
            pValues++;
            values  = (float*)pValues;
            // cells is derived from the header, not stored in the block.
            cells   = rows * columns;
        }

        /// <summary>Gets number of rows in the matrix.</summary>
        public int Rows
        {
            get
            {
                return rows;
            }
        }

        /// <summary>Gets number of columns in the matrix.</summary>
        public int Columns
        {
            get
            {
                return columns;
            }
        }

        /// <summary>
        ///     Helper method to avoid conflict with operator == overloaded.
        /// </summary>
        /// <returns>Hash code of this instance.</returns>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        ///     Helper method to avoid conflict with operator == overloaded.
        /// </summary>
        /// <remarks>
        ///     This function just calls Object.Equals().
        /// </remarks>
        /// <param name="o">Object to compare.</param>
        /// <returns>True if objects are equal; false otherwise.</returns>
        public override bool Equals(object o)
        {
            return base.Equals(o);
        }

        /// <summary>
        ///     Converts this value to equivalent string.
        /// </summary>
        /// <returns>
        ///     The string representation of the value of the current
        ///     instance.
        /// </returns>
        public override string ToString()
        {
            // For example, a 3x4 matrix prints as "[3:4]".
            return "[" + rows + ":" + columns + "]";
        }

        /// <summary>Indexer of the matrix.</summary>
        /// <param name="row">Index of the matrix' row to access.</param>
        /// <param name="column">Index of the matrix' column to access.</param>
        /// <value>
        ///     Value of the indexed position in the matrix.
        /// </value>
        /// <exception cref="System.IndexOutOfRangeException">
        ///     Invalid index range specified.  Valid values are
        ///     [0, (rows-1), [0, (columns-1)] for unmanaged matrix.
        /// </exception>
        public float this[int row, int column]
        {
            get
            {
                // Negative and too-large indexes are rejected; a freed matrix has -1 rows and
                // columns, so every index is.
                if (row < 0 || rows <= row)
                {
                    throw new IndexOutOfRangeException
                        (
                        "Invalid row index value."
                        );
                }

                if (column < 0 || columns <= column)
                {
                    throw new IndexOutOfRangeException
                        (
                        "Invalid column index value."
                        );
                }

                // Storage is column-major. For example, in a 3-row matrix, element [1,2] is at 2*3
                // + 1 = 7.
                return values[column * rows + row];
            }
            set
            {
                if (row < 0 || rows <= row)
                {
                    throw new IndexOutOfRangeException
                        (
                        "Invalid row index value."
                        );
                }

                if (column < 0 || columns <= column)
                {
                    throw new IndexOutOfRangeException
                        (
                        "Invalid column index value."
                        );
                }

                // This uses the same column-major offset as the getter: column * rows + row.
                values[column * rows + row] = value;
            }
        }

        /// <summary>
        ///     Frees any matrix memory this instance represents.
        /// </summary>
        /// <remarks>
        ///     This function can be useful method for clearing up
        ///     matrices that had been copied to the unmanaged code side
        ///     as function returns.  Such matrices must be cleaned explicitly.
        /// </remarks>
        public void Free()
        {
            // Calling Free a second time is a no-op because matrix is nulled below.
            if (matrix != null)
            {
                ABHost.Free(new IntPtr(matrix));
                matrix  = null;
                values  = null;
                // -1 dimensions mark the instance as freed. ToString then shows "[-1:-1]", and the
                // indexer rejects every index.
                rows    = -1;
                columns = -1;
                cells   = -1;
            }
        }

        /// <summary>
        ///     Copies values from another matrix.
        /// </summary>
        /// <param name="source">Source matrix to copy values from.</param>
        /// <exception cref="System.NullReferenceException">
        ///     Source matrix has no valid memory allocated.
        /// </exception>
        /// <exception cref="System.InvalidCastException">
        ///     Source and destination (this instance) matrix must be
        ///     identical.
        /// </exception>
        public void Copy(ATMatrix source)
        {
            // A freed source has matrix set to null, so it is rejected here too.
            if (source == null || source.matrix == null)
            {
                throw new NullReferenceException(
                    "No source matrix to copy."
                    );
            }
            // Only the dimensions are compared. For example, 2x3 and 3x2 have the same cell count
            // but are still refused.
            if (rows != source.rows || columns != source.columns)
            {
                throw new InvalidCastException(
                    "Martices must have identical size."
                    );
            }
            float* valuesPointer = values;
            // Only the values are copied. This matrix's header is not touched, which is fine
            // because the dimensions already match.
            DotNetHostInterop.CopyArrayToArray(
                source.values,
                &valuesPointer,
                cells
                );
        }

        /// <summary>
        ///     Fills matrix with a value.
        /// </summary>
        /// <param name="f">Value to fill the matrix with.</param>
        /// <remarks>
        ///     Every element of matrix will contain value specified
        ///     as parameter.
        /// </remarks>
        public void Fill(float f)
        {
            float* valuesPointer = values;
            DotNetHostInterop.SetArrayToFloat(
                f,
                &valuesPointer,
                cells
                );
        }

        /// <summary>
        ///     Nz function for matrix: replaces elements with value
        ///     -1E10 with 0.
        /// </summary>
        public void Nz()
        {
            float* valuesPointer = values;
            // The same buffer is passed as source and destination, so nulls are replaced in place
            // with 0.
            DotNetHostInterop.ExtraArrayFloat(
                values, 0.0f,
                &valuesPointer,
                cells);
        }

        /// <summary>
        ///     Nz function for matrix: replaces elements with value
        ///     -1E10 with value specified as parameter.
        /// </summary>
        /// <param name="f">Value to replace -1E10 elements with.</param>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     Nz function cannot be called with null value.
        /// </exception>
        public void Nz(float f)
        {
            // Replacing null with the null value itself would change nothing, so that argument is
            // rejected.
            if (f == ATFloat.Null)
            {
                throw new ArgumentOutOfRangeException
                    (
                    "f",
                    "Nz function cannot be called with null value."
                    );
            }
            float* valuesPointer = values;
            DotNetHostInterop.ExtraArrayFloat(
                values, f,
                &valuesPointer,
                cells
                );
        }

        /// <summary>
        ///     Adds given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to add value to.</param>
        /// <param name="f">Value to add to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is sum of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator + (ATMatrix m, float f)
        {
            // Each operator works on a fresh host-allocated copy, so the operands are never
            // changed. The caller owns the result.
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            // A null scalar makes every result cell null, whatever the matrix holds.
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    // Null cells stay null instead of having the scalar added to -1E10.
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        resultValues[i] += f;
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Adds value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to add value to.</param>
        /// <param name="f">Value to add to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is sum of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator + (float f, ATMatrix m)
        {
            return (m + f);
        }

        /// <summary>
        ///     Adds elements of two matrices.
        /// </summary>
        /// <param name="m1">First matrix to add.</param>
        /// <param name="m2">Second matrix to add.</param>
        /// <returns>
        ///     A matrix of the same size as two given matrices. Every element
        ///     of the resulting matrix is sum of corresponding elements
        ///     of the source matrices.
        /// </returns>
        public static ATMatrix operator + (ATMatrix m1, ATMatrix m2)
        {
            // Both matrices must have the same dimensions, because m2 is indexed by m1's cell
            // count.
            if (m1.rows != m2.rows || m1.columns != m2.columns)
            {
                throw new InvalidCastException("Martices must have identical size.");
            }
            ATMatrix result = new ATMatrix(m1);
            float* result1Values = result.values;
            float* result2Values = m2.values;
            for (int i = 0; i < result.cells; i++)
            {
                // If either operand cell is null, the result cell is null.
                if (ATFloat.IsNull(result1Values[i]) ||
                    ATFloat.IsNull(result2Values[i]))
                {
                    result1Values[i] = ATFloat.Null;
                }
                else
                {
                    result1Values[i] += result2Values[i];
                }
            }
            return (result);
        }

        /// <summary>
        ///     Subtracts given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to subtract value to.</param>
        /// <param name="f">Value to subtract to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is difference between corresponding element of the
        ///     source matrix and given value.
        /// </returns>
        public static ATMatrix operator - (ATMatrix m, float f)
        {
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        resultValues[i] -= f;
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Subtracts matrix element from value.
        /// </summary>
        /// <param name="m">Matrix to subtract value to.</param>
        /// <param name="f">Value to subtract to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is difference between corresponding element of the
        ///     source matrix and given value.
        /// </returns>
        public static ATMatrix operator - (float f, ATMatrix m)
        {
            // For scalar minus matrix, the operand order is kept below as f - cell, so this cannot
            // reuse the matrix-minus-scalar operator.
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        // The scalar comes first here. For example, 10 - m with a cell of 3 gives
                        // 7.
                        resultValues[i] = f - resultValues[i];
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Subtracts elements of two matrices.
        /// </summary>
        /// <param name="m1">First matrix to subtract.</param>
        /// <param name="m2">Second matrix to subtract.</param>
        /// <returns>
        ///     A matrix of the same size as two given matrices. Every element
        ///     of the resulting matrix is difference of corresponding elements
        ///     of the source matrices.
        /// </returns>
        public static ATMatrix operator - (ATMatrix m1, ATMatrix m2)
        {
            // Both matrices must have the same dimensions. m2 is read up to m1's cell count.
            if (m1.rows != m2.rows || m1.columns != m2.columns)
            {
                throw new InvalidCastException("Martices must have identical size.");
            }
            ATMatrix result = new ATMatrix(m1);
            float* result1Values = result.values;
            float* result2Values = m2.values;
            for (int i = 0; i < result.cells; i++)
            {
                if (ATFloat.IsNull(result1Values[i]) ||
                    ATFloat.IsNull(result2Values[i]))
                {
                    result1Values[i] = ATFloat.Null;
                }
                else
                {
                    result1Values[i] -= result2Values[i];
                }
            }
            return (result);
        }

        /// <summary>
        ///     Multiplies given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to multiply value to.</param>
        /// <param name="f">Value to multiply to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is product of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator * (ATMatrix m, float f)
        {
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        resultValues[i] *= f;
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Multiplies given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to multiply value to.</param>
        /// <param name="f">Value to multiply to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is product of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator * (float f, ATMatrix m)
        {
            return (m * f);
        }

        /// <summary>
        ///     Multiplies elements of two matrices.
        /// </summary>
        /// <param name="m1">First matrix to multiply.</param>
        /// <param name="m2">Second matrix to multiply.</param>
        /// <returns>
        ///     A matrix of the same size as two given matrices. Every element
        ///     of the resulting matrix is product of corresponding elements
        ///     of the source matrices.
        /// </returns>
        public static ATMatrix operator * (ATMatrix m1, ATMatrix m2)
        {
            if (m1.rows != m2.rows || m1.columns != m2.columns)
            {
                throw new InvalidCastException("Martices must have identical size.");
            }
            ATMatrix result = new ATMatrix(m1);
            float* result1Values = result.values;
            float* result2Values = m2.values;
            for (int i = 0; i < result.cells; i++)
            {
                if (ATFloat.IsNull(result1Values[i]) ||
                    ATFloat.IsNull(result2Values[i]))
                {
                    result1Values[i] = ATFloat.Null;
                }
                else
                {
                    result1Values[i] *= result2Values[i];
                }
            }
            return (result);
        }

        /// <summary>
        ///     Divides given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to divide value to.</param>
        /// <param name="f">Value to divide to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is division of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator / (ATMatrix m, float f)
        {
            // Division by a scalar of 0 is not special-cased and follows IEEE float rules, giving
            // infinity or NaN.
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        resultValues[i] /= f;
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Divides given value to every element of the matrix.
        /// </summary>
        /// <param name="m">Matrix to divide value to.</param>
        /// <param name="f">Value to divide to every element of the matrix.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     matrix is division of corresponding element of the source matrix
        ///     and given value.
        /// </returns>
        public static ATMatrix operator / (float f, ATMatrix m)
        {
            ATMatrix result = new ATMatrix(m);
            float* resultValues = result.values;
            if (ATFloat.IsNull(f))
            {
                result.Fill(ATFloat.Null);
            }
            else
            {
                for (int i = 0; i < result.cells; i++)
                {
                    if (ATFloat.IsNull(resultValues[i]))
                    {
                        resultValues[i] = ATFloat.Null;
                    }
                    else
                    {
                        // The scalar is divided by each cell. A zero cell gives infinity under
                        // IEEE float rules, not null.
                        resultValues[i] = f / resultValues[i];
                    }
                }
            }
            return (result);
        }

        /// <summary>
        ///     Divides elements of two matrices.
        /// </summary>
        /// <param name="m1">First matrix to divide.</param>
        /// <param name="m2">Second matrix to divide.</param>
        /// <returns>
        ///     A matrix of the same size as two given matrices. Every element
        ///     of the resulting matrix is division of corresponding elements
        ///     of the source matrices.
        /// </returns>
        public static ATMatrix operator / (ATMatrix m1, ATMatrix m2)
        {
            // Both matrices must have the same dimensions. A zero divisor cell follows IEEE float
            // rules.
            if (m1.rows != m2.rows || m1.columns != m2.columns)
            {
                throw new InvalidCastException("Martices must have identical size.");
            }
            ATMatrix result = new ATMatrix(m1);
            float* result1Values = result.values;
            float* result2Values = m2.values;
            for (int i = 0; i < result.cells; i++)
            {
                if (ATFloat.IsNull(result1Values[i]) ||
                    ATFloat.IsNull(result2Values[i]))
                {
                    result1Values[i] = ATFloat.Null;
                }
                else
                {
                    result1Values[i] /= result2Values[i];
                }
            }
            return (result);
        }

        /// <summary>
        ///     Computes inverse of the matrix.
        /// </summary>
        /// <param name="m">Matrix to invert.</param>
        /// <returns>
        ///     A matrix of the same size as given. Every element of the
        ///     resulting matrix is -1*matrix.
        /// </returns>
        public static ATMatrix operator - (ATMatrix m)
        {
            // Negation is done by multiplying by -1, so null cells stay null.
            return (m * -1);
        }

        /// <summary>
        ///     Creates ATMatrix with specified values.
        /// </summary>
        /// <param name="rows">
        ///     Number of rows for the new ATMatrix.
        /// </param>
        /// <param name="columns">
        ///     Number of columns for the new ATMatrix.
        /// </param>
        /// <param name="initialValue">
        ///     Initial value for ATMatrix. All elements of the newly created
        ///     ATMatrix will be set to this value. 
        /// </param>
        /// <returns>
        ///     An ATMatrix with specified characteristics.
        /// </returns>
        /// <remarks>
        ///     This is a static member of ATMatrix class and can be called
        ///     as ATMatrix.Matrix(x, y).
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="rows"/> and <paramref name="columns"/>
        ///     must be larger than zero.
        /// </exception>
        /// <exception cref="System.OutOfMemoryException">
        ///     GarteNo could not allocate requested amount of memory.
        /// </exception>
        public static ATMatrix Matrix (
            float rows,
            float columns,
            float initialValue
            )
        {
            // Fractional sizes are truncated toward zero. For example, 2.9 gives 2, and 0.5 gives
            // 0, which the constructor rejects.
            return
                (
                new ATMatrix((int)rows, (int)columns, initialValue)
                );
        }

        /// <summary>
        ///     Creates ATMatrix with specified values.
        /// </summary>
        /// <param name="rows">
        ///     Number of rows for the new ATMatrix.
        /// </param>
        /// <param name="columns">
        ///     Number of columns for the new ATMatrix.
        /// </param>
        /// <returns>
        ///     An ATMatrix with specified characteristics.
        /// </returns>
        /// <remarks>
        ///     This is a static member of ATMatrix class and can be called
        ///     as ATMatrix.Matrix(x, y).
        /// </remarks>
        /// <exception cref="System.ArgumentOutOfRangeException">
        ///     <paramref name="rows"/> and <paramref name="columns"/>
        ///     must be larger than zero.
        /// </exception>
        /// <exception cref="System.OutOfMemoryException">
        ///     GarteNo could not allocate requested amount of memory.
        /// </exception>
        public static ATMatrix Matrix (
            float rows,
            float columns
            )
        {
            // The cells of this overload start as null (-1E10).
            return
                (
                new ATMatrix((int)rows, (int)columns)
                );
        }

        /// <summary>
        ///     Returns specified dimension of matrix.
        /// </summary>
        /// <param name="matrix">Matrix to analyze.</param>
        /// <param name="dimension">
        ///     Dimension of matrix to get size of: 0 is for row and 1 is
        ///     for column.
        /// </param>
        /// <returns>
        ///     Size of matrix in specified dimension.
        /// </returns>
        /// <remarks>
        ///     This is just a helper function for interoperating with AFL.
        ///     To be used in AFL only, not in other plug-ins.
        /// </remarks>
        public static float MxGetSize (ATMatrix matrix, float dimension)
        {
            const string EntryPoint = "MxGetSize";
            // The arguments are passed by position: the matrix first, then the dimension selector.
            ATVar[] arguments = new ATVar[2];
            arguments[0] = new ATVar(matrix);
            arguments[1] = new ATVar(dimension);

            // The host function's result is read as a float.
            return
                (
                ABHost.CallFunction(EntryPoint, arguments).GetFloat()
                );
        }

        /// <summary>
        ///     Computes matrix identity of given size.
        /// </summary>
        /// <param name="size">Size of identity matrix.</param>
        /// <returns>
        ///     Identity matrix.
        /// </returns>
        /// <remarks>
        ///     This is just a helper function for interoperating with AFL.
        ///     To be used in AFL only, not in other plug-ins.
        /// </remarks>
        public static ATMatrix MxIdentity (float size)
        {
            const string EntryPoint = "MxIdentity";
            ATVar[] arguments = new ATVar[1];
            arguments[0] = new ATVar(size);

            return
                (
                ABHost.CallFunction(EntryPoint, arguments).GetMatrix()
                );
        }

        /// <summary>
        ///     Computes matrix transposition.
        /// </summary>
        /// <param name="matrix">Matrix to transpose.</param>
        /// <returns>
        ///     Transposition of matrix.
        /// </returns>
        /// <remarks>
        ///     This is just a helper function for interoperating with AFL.
        ///     To be used in AFL only, not in other plug-ins.
        /// </remarks>
        public static ATMatrix MxTranspose (ATMatrix matrix)
        {
            const string EntryPoint = "MxTranspose";
            // The transposition is done by the host. The result is a new matrix returned by the
            // host call.
            ATVar[] arguments = new ATVar[1];
            arguments[0] = new ATVar(matrix);

            return
                (
                ABHost.CallFunction(EntryPoint, arguments).GetMatrix()
                );
        }
    }
}

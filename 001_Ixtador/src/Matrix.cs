/*
 * Wraps a matrix object from the interop assembly and exposes arithmetic on it. Instances come
 * from three factory delegates bound once to the interop type's public static methods: one sized,
 * one empty, and one wrapping existing memory. Static operations write into an existing result
 * object rather than returning a new one, and instance operations change the matrix in place. Each
 * call forwards to impl, and equality and hashing also defer to it, with operator== adding the
 * null handling.
 */
using Ixtador.Impl;
using System;
using System.Diagnostics;

namespace Ixtador
{
    [DebuggerDisplay("{DebuggerDisplay,nq}")]
    public class Matrix : IEquatable<Matrix>
    {
        private static Type matrixType = Factory.GetType("Matrix");

        private delegate IMatrix SizedMatrixFactoryDelegate(int rows, int columns);
        private static SizedMatrixFactoryDelegate makeMatrix = Factory.CreateDelegate<SizedMatrixFactoryDelegate>(matrixType, "MakeMatrix");

        private delegate IMatrix DefaultMatrixFactoryDelegate();
        private static DefaultMatrixFactoryDelegate makeEmptyMatrix = Factory.CreateDelegate<DefaultMatrixFactoryDelegate>(matrixType, "MakeEmptyMatrix");

        private delegate IMatrix WrapperMatrixFactoryDelegate(IntPtr mem);
        private static WrapperMatrixFactoryDelegate makeWrapperMatrix = Factory.CreateDelegate<WrapperMatrixFactoryDelegate>(matrixType, "MakeWrapperMatrix");

        static private IMatrix CreateMatrix()
        {
            return makeEmptyMatrix();
        }

        static private IMatrix CreateMatrix(int nRows, int nColumns)
        {
            return makeMatrix(nRows, nColumns);
        }

        /// <summary>
        /// Wraps an impl that already exists, as Clone does, instead of asking a factory for a new
        /// one.
        /// </summary>
        private Matrix(IMatrix other)
        {
            impl = other;
        }

        public static void Multiply(Matrix result, Matrix a, Matrix b)
        {
            result.impl.Multiply(a.impl, b.impl);
        }

        /// <summary>
        /// Assign comes first, so result holds a before scaling and ends as a * b; if result is a
        /// itself, a is scaled in place.
        /// </summary>
        public static void Multiply(Matrix result, Matrix a, double b)
        {
            result.impl.Assign(a.impl);
            result.impl.Multiply(b);
        }

        /// <summary>
        /// The scale is applied after the product, so a product entry of 3 with alpha 2 ends as 6.
        /// </summary>
        public static void Multiply(Matrix result, Matrix a, Matrix b, double alpha)
        {
            result.impl.Multiply(a.impl, b.impl);
            result.impl.Multiply(alpha);
        }

        public static void Add(Matrix result, Matrix a, Matrix b)
        {
            result.impl.Add(a.impl, b.impl);
        }

        public static void Add(Matrix result, Matrix a, double b)
        {
            result.impl.Assign(a.impl);
            result.impl.Add(b);
        }

        public static void Subtract(Matrix result, Matrix a, Matrix b)
        {
            result.impl.Subtract(a.impl, b.impl);
        }

        public static void Subtract(Matrix result, Matrix a, double b)
        {
            result.impl.Assign(a.impl);
            result.impl.Subtract(b);
        }

        /// <summary>
        /// Order matters: scaling before adding c leaves c unscaled, so a product entry of 3, alpha
        /// 2 and a c entry of 1 give 7.
        /// </summary>
        public static void SumMultiply(Matrix result, Matrix a, Matrix b, double alpha, Matrix c)
        {
            result.impl.Multiply(a.impl, b.impl);
            result.impl.Multiply(alpha);
            result.impl.Add(c.impl);
        }

        public static void SumMultiply(Matrix result, Matrix a, Matrix b, Matrix c)
        {
            result.impl.Multiply(a.impl, b.impl);
            result.impl.Add(c.impl);
        }

        /// <summary>
        /// Same order without a product: an a entry of 4, alpha 0.5 and a c entry of 1 give 3.
        /// </summary>
        public static void SumMultiply(Matrix result, Matrix a, double alpha, Matrix c)
        {
            result.impl.Assign(a.impl);
            result.impl.Multiply(alpha);
            result.impl.Add(c.impl);
        }

        public static void TensorCross(Matrix result, Matrix a, Matrix b)
        {
            result.impl.TensorCross(a.impl, b.impl);
        }

        public static void Assign(Matrix result, Matrix a)
        {
            result.impl.Assign(a.impl);
        }

        public static void AssignTranspose(Matrix result, Matrix a)
        {
            result.impl.AssignTranspose(a.impl);
        }

        public static double Dot(Matrix a, Matrix b)
        {
            return a.impl.Dot(b.impl);
        }

        /// <summary>
        /// Zero is called on the new matrix so the result does not depend on what a freshly sized
        /// matrix holds.
        /// </summary>
        public static Matrix Zero(int rowSize, int columnSize)
        {
            var result = new Matrix(rowSize, columnSize);
            result.Zero();
            return result;
        }

        /// <summary>
        /// Transposes the object that Clone returns, so the matrix passed in is not itself handed
        /// to Transpose.
        /// </summary>
        public static Matrix Transpose(Matrix matrix)
        {
            Matrix clone = matrix.Clone();
            clone.Transpose();
            return clone;
        }

        public static Matrix Clone(Matrix matrix)
        {
            return matrix.Clone();
        }

        public Matrix()
        {
            impl = CreateMatrix();
        }

        /// <summary>
        /// GetLength(0) is the row count and GetLength(1) the column count, so a double[3,2] gives
        /// 3 rows and 2 columns before Assign fills it.
        /// </summary>
        public Matrix(double[,] other)
        {
            var rowSize = other.GetLength(0);
            var columnSize = other.GetLength(1);
            impl = CreateMatrix(rowSize, columnSize);
            impl.Assign(other);
        }

        public Matrix(int rowSize, int columnSize)
        {
            impl = CreateMatrix(rowSize, columnSize);
        }

        /// <summary>
        /// Builds the matrix around the memory at mem through the wrapper factory instead of sizing
        /// a new one.
        /// </summary>
        public Matrix(IntPtr mem)
        {
            impl = makeWrapperMatrix(mem);
        }

        public Matrix Clone()
        {
            return new Matrix(impl.Clone());
        }

        public double[,] As2DArray()
        {
            return impl.As2DArray();
        }

        public void Assign(Matrix other)
        {
            impl.Assign(other.impl);
        }

        public void Assign(double[,] other)
        {
            impl.Assign(other);
        }

        public void Wrap(IntPtr data)
        {
            impl.Wrap(data);
        }

        public IntPtr Data()
        {
            return impl.Data();
        }

        public double this [int rowIndex, int columnIndex]
        {
            get
            {
                return impl[rowIndex, columnIndex];
            }
            set
            {
                impl[rowIndex, columnIndex] = value;
            }
        }

        public int Rows
        {
            get
            {
                return impl.Rows;
            }
        }

        public int Columns
        {
            get
            {
                return impl.Columns;
            }
        }

        /// <summary>
        /// other must not be null, because its impl is read.
        /// </summary>
        public bool Equals(Matrix other)
        {
            return impl.Equals(other.impl);
        }

        public bool Equals(double[,] other)
        {
            return impl.Equals(other);
        }

        /// <summary>
        /// The cast to object makes the null test a reference check that bypasses the overloaded
        /// operators. A Matrix compares impls, and anything else, null included, goes to impl's
        /// object Equals unchanged.
        /// </summary>
        public override bool Equals(object obj)
        {
            Matrix other = obj as Matrix;
            return (object)other != null ? impl.Equals(other.impl) : impl.Equals(obj);
        }

        public override int GetHashCode()
        {
            return impl.GetHashCode();
        }

        public void Zero()
        {
            impl.Zero();
        }
        
        public void Transpose()
        {
            impl.Transpose();
        }
        
        public void Multiply(double rhs)
        {
            impl.Multiply(rhs);
        }
        
        public void Divide(double rhs)
        {
            impl.Divide(rhs);
        }
        
        public void Add(Matrix rhs)
        {
            impl.Add(rhs.impl);
        }
        
        public void Add(double rhs)
        {
            impl.Add(rhs);
        }
        
        public void Subtract(Matrix rhs)
        {
            impl.Subtract(rhs.impl);
        }
        
        public void Subtract(double rhs)
        {
            impl.Subtract(rhs);
        }

        /// <summary>
        /// Handles null before touching impl: exactly one null gives false through the XOR, two
        /// nulls give true, and only two non-null matrices compare their impls.
        /// </summary>
        public static bool operator==(Matrix first, Matrix second)
        {
            bool firstIsEmpty = (object)first == null;
            bool secondIsEmpty = (object)second == null;
            if (firstIsEmpty ^ secondIsEmpty)
            {
                return false;
            }

            if (firstIsEmpty && secondIsEmpty)
            {
                return true;
            }

            return first.impl.Equals(second.impl);
        }

        public static bool operator!=(Matrix first, Matrix second)
        {
            return !(first == second);
        }

        /// <summary>
        /// Backs the DebuggerDisplay attribute, so the debugger shows the full 2D array, unquoted
        /// because of nq.
        /// </summary>
        private double[,] DebuggerDisplay
        {
            get
            {
                return As2DArray();
            }
        }

        internal IMatrix impl;
    }
}

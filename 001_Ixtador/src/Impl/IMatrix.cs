/*
 * Declares matrix arithmetic and element access. The two-operand forms return nothing, so their
 * result is the matrix they are called on. The one-operand arithmetic likewise changes that
 * matrix. Dot, Clone, As2DArray and Equals hand their answer back instead.
 */
using System;

namespace Ixtador.Impl
{
    /// <summary>
    /// A matrix of the host's server; the operations that take a result write into this matrix.
    /// </summary>
    public interface IMatrix
    {
        void Multiply(IMatrix a, IMatrix b);
        void Add(IMatrix a, IMatrix b);
        void Subtract(IMatrix a, IMatrix b);
        void TensorCross(IMatrix a, IMatrix b);

        void Multiply(double rhs);
        void Divide(double rhs);
        void Add(double rhs);
        void Subtract(double rhs);
        void Add(IMatrix rhs);
        void Subtract(IMatrix rhs);

        void Assign(IMatrix other);
        void Assign(double[,] other);
        void AssignTranspose(IMatrix other);
        double Dot(IMatrix other);
        IMatrix Clone();
        double[,] As2DArray();

        /// <summary>
        /// Wrap takes a raw pointer and Data returns one, so a matrix can be pointed at memory that
        /// another exposes.
        /// </summary>
        void Wrap(IntPtr data);
        IntPtr Data();

        double this[int rowIndex, int columnIndex] { get; set; }
        int Rows { get; }
        int Columns { get; }

        void Zero();
        void Transpose();
        bool Equals(double[,] other);
    }
}

// Stand-in for the host's managed server: a dense row-major matrix in unmanaged memory.
using Ixtador.Impl;
using System;
using System.Runtime.InteropServices;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// The block behind Data() holds the row and column counts (two ints) followed by the values.
    /// A matrix that owns its block frees it when it is collected; a wrapper only views one.
    /// </summary>
    public class Matrix : IMatrix
    {
        private const int HeaderSize = 2 * sizeof(int);

        private IntPtr block;
        private bool owned;

        private Matrix(int rows, int columns)
        {
            Allocate(rows, columns);
        }

        private Matrix(IntPtr mem)
        {
            block = mem;
        }

        ~Matrix()
        {
            Release();
        }

        public static IMatrix MakeMatrix(int rows, int columns)
        {
            return new Matrix(rows, columns);
        }

        public static IMatrix MakeEmptyMatrix()
        {
            return new Matrix(0, 0);
        }

        public static IMatrix MakeWrapperMatrix(IntPtr mem)
        {
            return new Matrix(mem);
        }

        /// <summary>
        /// Allocates a zero-filled block of the given size.
        /// </summary>
        private static IntPtr NewBlock(int rows, int columns, double[,] values = null)
        {
            IntPtr mem = Marshal.AllocHGlobal(HeaderSize + rows * columns * sizeof(double));
            Marshal.WriteInt32(mem, rows);
            Marshal.WriteInt32(mem, sizeof(int), columns);
            var flat = new double[rows * columns];
            if (values != null)
                Buffer.BlockCopy(values, 0, flat, 0, flat.Length * sizeof(double));
            Marshal.Copy(flat, 0, mem + HeaderSize, flat.Length);
            return mem;
        }

        private void Allocate(int rows, int columns, double[,] values = null)
        {
            Release();
            block = NewBlock(rows, columns, values);
            owned = true;
        }

        private void Release()
        {
            if (owned)
                Marshal.FreeHGlobal(block);
            owned = false;
        }

        public int Rows => Marshal.ReadInt32(block);

        public int Columns => Marshal.ReadInt32(block, sizeof(int));

        private IntPtr Cell(int row, int column)
        {
            if (row < 0 || row >= Rows || column < 0 || column >= Columns)
                throw new ArgumentOutOfRangeException(nameof(row), $"({row}, {column}) is outside a {Rows}x{Columns} matrix");
            return block + HeaderSize + (row * Columns + column) * sizeof(double);
        }

        public double this[int rowIndex, int columnIndex]
        {
            get { return BitConverter.Int64BitsToDouble(Marshal.ReadInt64(Cell(rowIndex, columnIndex))); }
            set { Marshal.WriteInt64(Cell(rowIndex, columnIndex), BitConverter.DoubleToInt64Bits(value)); }
        }

        public double[,] As2DArray()
        {
            var flat = new double[Rows * Columns];
            Marshal.Copy(block + HeaderSize, flat, 0, flat.Length);
            var result = new double[Rows, Columns];
            Buffer.BlockCopy(flat, 0, result, 0, flat.Length * sizeof(double));
            return result;
        }

        /// <summary>
        /// Writes values in place when the block has room for them, so wrappers keep sharing it;
        /// otherwise this matrix gets a block of its own.
        /// </summary>
        public void Assign(double[,] other)
        {
            int rows = other.GetLength(0), columns = other.GetLength(1);
            if (rows * columns != Rows * Columns)
            {
                Allocate(rows, columns, other);
                return;
            }
            Marshal.WriteInt32(block, rows);
            Marshal.WriteInt32(block, sizeof(int), columns);
            var flat = new double[rows * columns];
            Buffer.BlockCopy(other, 0, flat, 0, flat.Length * sizeof(double));
            Marshal.Copy(flat, 0, block + HeaderSize, flat.Length);
        }

        public void Assign(IMatrix other)
        {
            Assign(other.As2DArray());
        }

        public void AssignTranspose(IMatrix other)
        {
            var a = other.As2DArray();
            var result = new double[a.GetLength(1), a.GetLength(0)];
            for (int i = 0; i < a.GetLength(0); ++i)
                for (int j = 0; j < a.GetLength(1); ++j)
                    result[j, i] = a[i, j];
            Assign(result);
        }

        public void Transpose()
        {
            AssignTranspose(this);
        }

        public IMatrix Clone()
        {
            var clone = new Matrix(0, 0);
            clone.Assign(this);
            return clone;
        }

        public void Wrap(IntPtr data)
        {
            Release();
            block = data;
        }

        public IntPtr Data()
        {
            return block;
        }

        public void Zero()
        {
            Assign(new double[Rows, Columns]);
        }

        private static void CheckSameSize(IMatrix a, IMatrix b)
        {
            if (a.Rows != b.Rows || a.Columns != b.Columns)
                throw new ArgumentException($"A {a.Rows}x{a.Columns} matrix doesn't match a {b.Rows}x{b.Columns} one");
        }

        private void Combine(IMatrix a, IMatrix b, Func<double, double, double> op)
        {
            CheckSameSize(a, b);
            double[,] x = a.As2DArray(), y = b.As2DArray();
            for (int i = 0; i < a.Rows; ++i)
                for (int j = 0; j < a.Columns; ++j)
                    x[i, j] = op(x[i, j], y[i, j]);
            Assign(x);
        }

        private void Apply(Func<double, double> op)
        {
            var x = As2DArray();
            for (int i = 0; i < Rows; ++i)
                for (int j = 0; j < Columns; ++j)
                    x[i, j] = op(x[i, j]);
            Assign(x);
        }

        public void Multiply(IMatrix a, IMatrix b)
        {
            if (a.Columns != b.Rows)
                throw new ArgumentException($"A {a.Rows}x{a.Columns} matrix can't multiply a {b.Rows}x{b.Columns} one");
            double[,] x = a.As2DArray(), y = b.As2DArray();
            var result = new double[a.Rows, b.Columns];
            for (int i = 0; i < a.Rows; ++i)
                for (int j = 0; j < b.Columns; ++j)
                    for (int k = 0; k < a.Columns; ++k)
                        result[i, j] += x[i, k] * y[k, j];
            Assign(result);
        }

        public void Add(IMatrix a, IMatrix b) => Combine(a, b, (x, y) => x + y);

        public void Subtract(IMatrix a, IMatrix b) => Combine(a, b, (x, y) => x - y);

        public void Add(IMatrix rhs) => Combine(this, rhs, (x, y) => x + y);

        public void Subtract(IMatrix rhs) => Combine(this, rhs, (x, y) => x - y);

        public void Multiply(double rhs) => Apply(x => x * rhs);

        public void Divide(double rhs) => Apply(x => x / rhs);

        public void Add(double rhs) => Apply(x => x + rhs);

        public void Subtract(double rhs) => Apply(x => x - rhs);

        /// <summary>
        /// The outer product a_i·b_j of two vectors, each a single row or column.
        /// </summary>
        public void TensorCross(IMatrix a, IMatrix b)
        {
            if (Math.Min(a.Rows, a.Columns) != 1 || Math.Min(b.Rows, b.Columns) != 1)
                throw new ArgumentException("TensorCross takes two vectors");
            double[,] x = a.As2DArray(), y = b.As2DArray();
            int n = x.Length, m = y.Length;
            var result = new double[n, m];
            for (int i = 0; i < n; ++i)
                for (int j = 0; j < m; ++j)
                    result[i, j] = x[i / x.GetLength(1), i % x.GetLength(1)] * y[j / y.GetLength(1), j % y.GetLength(1)];
            Assign(result);
        }

        public double Dot(IMatrix other)
        {
            CheckSameSize(this, other);
            double[,] x = As2DArray(), y = other.As2DArray();
            double sum = 0;
            for (int i = 0; i < Rows; ++i)
                for (int j = 0; j < Columns; ++j)
                    sum += x[i, j] * y[i, j];
            return sum;
        }

        public bool Equals(double[,] other)
        {
            if (other == null || other.GetLength(0) != Rows || other.GetLength(1) != Columns)
                return false;
            var values = As2DArray();
            for (int i = 0; i < Rows; ++i)
                for (int j = 0; j < Columns; ++j)
                    if (!values[i, j].Equals(other[i, j]))
                        return false;
            return true;
        }

        public override bool Equals(object obj)
        {
            switch (obj)
            {
                case IMatrix matrix: return Equals(matrix.As2DArray());
                case double[,] array: return Equals(array);
                default: return false;
            }
        }

        public override int GetHashCode()
        {
            int hash = Rows * 31 + Columns;
            foreach (double value in As2DArray())
                hash = hash * 31 + value.GetHashCode();
            return hash;
        }
    }
}

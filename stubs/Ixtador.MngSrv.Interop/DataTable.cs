// Stand-in for the host's managed server: a table of values, one column per parameter.
using Ixtador.Impl;
using System;
using System.Collections.Generic;

namespace ixtador.mngsrv.impl
{
    public class DataTable : IDataTable
    {
        private readonly uint[] paramIds;
        private readonly int keyColumn;
        private readonly IMatrix values;

        public DataTable(uint keyParam, uint[] paramIds, double[,] data)
        {
            keyColumn = Array.IndexOf(paramIds, keyParam);
            if (keyColumn < 0 || data.GetLength(1) != paramIds.Length)
                throw new ArgumentException("The table needs one data column per parameter, the key parameter among them");
            this.paramIds = paramIds;
            values = Matrix.MakeMatrix(data.GetLength(0), data.GetLength(1));
            values.Assign(data);
        }

        /// <summary>
        /// The table associated with tableId; the stand-in holds one analysis at one step.
        /// </summary>
        public static IDataTable Load(string analysisName, uint tableId, int step)
        {
            if (!Testing.Tables.TryGetValue(tableId, out IDataTable table))
                throw new KeyNotFoundException($"No table {tableId} is associated with {analysisName}");
            return table;
        }

        internal int Rows => values.Rows;

        internal double this[int row, uint param]
        {
            get
            {
                int column = Array.IndexOf(paramIds, param);
                if (column < 0)
                    throw new KeyNotFoundException($"The table has no parameter {param}");
                return values[row, column];
            }
        }

        public double Get(uint id, uint param)
        {
            for (int row = 0; row < Rows; ++row)
                if (values[row, keyColumn] == id)
                    return this[row, param];
            throw new KeyNotFoundException($"The table has no row {id}");
        }

        public IntPtr RawAddress()
        {
            return values.Data();
        }
    }
}

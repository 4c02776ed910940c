// Stand-in for the host's managed server: the state one analysis step keeps, set up by tests and
// example hosts.
using Ixtador.Impl;
using System.Collections.Generic;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// Holds the tables of one analysis at one step, the values set during this step, and the
    /// current point, which the last SetID sets.
    /// </summary>
    public static class Testing
    {
        internal static readonly Dictionary<uint, IDataTable> Tables = new Dictionary<uint, IDataTable>();
        internal static readonly Dictionary<(uint table, uint id, uint param), double> StepValues = new Dictionary<(uint, uint, uint), double>();
        internal static (uint table, uint id)? CurrentPoint;

        public static void Initialize()
        {
            Tables.Clear();
            StepValues.Clear();
            CurrentPoint = null;
        }

        public static void Cleanup()
        {
            Initialize();
        }

        public static void AssociateTable(uint tableId, IDataTable table)
        {
            Tables[tableId] = table;
        }

        public static void SetFunctionInstance(IDeepContext fn, uint tableId, int id)
        {
            fn.SetID(tableId, (uint)id);
        }

        /// <summary>
        /// This step's value when one was set, else the table's.
        /// </summary>
        internal static double GetParam((uint table, uint id) point, uint param)
        {
            return StepValues.TryGetValue((point.table, point.id, param), out double value)
                ? value
                : GetPrevStepParam(point, param);
        }

        internal static double GetPrevStepParam((uint table, uint id) point, uint param)
        {
            if (!Tables.TryGetValue(point.table, out IDataTable table))
                throw new KeyNotFoundException($"No table {point.table} is associated");
            return table.Get(point.id, param);
        }

        internal static void SetParam((uint table, uint id) point, uint param, double value)
        {
            StepValues[(point.table, point.id, param)] = value;
        }
    }
}

/*
 * Wraps a data table object from the interop assembly. A new table passes the key parameter's ID,
 * the parameter IDs and the data to the interop constructor. Load goes through a delegate bound
 * once, when the class initializes, to the interop type's public static Load method. Get and
 * RawAddress forward to the wrapped object, which Mesh and Testing read through the internal impl
 * field.
 */
using Ixtador.Impl;
using System;

namespace Ixtador
{
    public sealed class DataTable
    {
        private static Type dataTableType = Factory.GetType("DataTable");

        private static IDataTable CreateInstance(DataParamType keyParam, DataParamType[] parameters, double[,] data)
        {
            // IDs keep the order of parameters, so parameters with IDs 5 and 9 give {5, 9}.
            uint[] paramIds = new uint[parameters.Length];
            for (int index = 0; index < parameters.Length; ++index)
                paramIds[index] = parameters[index].ID;
            return Factory.CreateObject<IDataTable>(dataTableType, keyParam.ID, paramIds, data);
        }

        private static Method CreateDelegate<Method>(string name) where Method : class
        {
            return Factory.CreateDelegate<Method>(dataTableType, name);
        }
        
        private delegate IDataTable LoadType(string analysisName, uint tableId, int step);
        private static LoadType load = CreateDelegate<LoadType>("Load");
        
        internal IDataTable impl;

        private DataTable(IDataTable table)
        {
            impl = table;
        }

        public DataTable(DataParamType keyParam, DataParamType[] parameters, double[,] data)
        {
            impl = CreateInstance(keyParam, parameters, data);
        }

        public static DataTable Load(string analysisName, TableType tableId, int step)
        {
            return new DataTable(load(analysisName, (uint)tableId, step));
        }

        public double Get(uint id, DataParamType param)
        {
            return impl.Get(id, param.ID);
        }

        public IntPtr RawAddress()
        {
            return impl.RawAddress();
        }
    }
}

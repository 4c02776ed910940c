/*
 * Exposes test setup calls of the interop Testing type through four delegates bound once, when the
 * class initializes, to its public static methods. AssociateTable and SetFunctionInstance cast the
 * TableType to uint and pass the internal impl of the DataTable or DeepContext, so the delegates
 * receive the underlying objects and not the wrappers.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace Ixtador
{
    public static class Testing
    {
        private delegate void InitializeType();
        private delegate void CleanupType();
        private delegate void AssociateTableType(uint tableId, Impl.IDataTable table);
        private delegate void SetFunctionInstanceType(Impl.IDeepContext fn, uint tableId, int id);

        private static Type testingType = Factory.GetType("Testing");

        private static Method CreateDelegate<Method>(string name) where Method : class
        {
            return Factory.CreateDelegate<Method>(testingType, name);
        }

        private static InitializeType initialize = 
            CreateDelegate<InitializeType>("Initialize");
        private static CleanupType cleanup =
            CreateDelegate<CleanupType>("Cleanup");
        private static AssociateTableType associateTable =
            CreateDelegate<AssociateTableType>("AssociateTable");
        private static SetFunctionInstanceType setFunctionInstance =
            CreateDelegate<SetFunctionInstanceType>("SetFunctionInstance");

        public static void Initialize()
        {
            initialize();
        }

        public static void Cleanup()
        {
            cleanup();
        }

        /// <summary>
        /// table must not be null, since its impl is read before the call.
        /// </summary>
        public static void AssociateTable(TableType tableId, DataTable table) 
        {
            associateTable((uint)tableId, table.impl);
        }

        public static void SetFunctionInstance(DeepContext fn, TableType tableId, int id)
        {
            setFunctionInstance(fn.impl, (uint)tableId, id);
        }
    }
}

/*
 * Evaluates a value at a point from a data table through two delegates bound once to public static
 * methods of the interop Mesh type, one taking 2D and one taking 3D coordinates. Each public
 * method unwraps the DataTable to its internal impl and the DataParamType to its ID, so the
 * delegates receive only the IDataTable and the uint.
 */
using System;
using Ixtador.Impl;

namespace Ixtador
{
    public static class Mesh
    {
        private static Type meshType = Factory.GetType("Mesh");

        private static Method CreateDelegate<Method>(string name) where Method : class
        {
            return Factory.CreateDelegate<Method>(meshType, name);
        }

        private delegate double ComputeNodalValueAtXYType(IDataTable table, double x, double y, uint param);
        private static ComputeNodalValueAtXYType computeNodalValueAtXY = CreateDelegate<ComputeNodalValueAtXYType>("ComputeNodalValueAtXY");

        private delegate double ComputeNodalValueAtXYZType(IDataTable table, double x, double y, double z, uint param);
        private static ComputeNodalValueAtXYZType computeNodalValueAtXYZ = CreateDelegate<ComputeNodalValueAtXYZType>("ComputeNodalValueAtXYZ");

        public static double ComputeNodalValueAtXY(DataTable table, double x, double y, DataParamType param)
        {
            return computeNodalValueAtXY(table.impl, x, y, param.ID);
        }

        public static double ComputeNodalValueAtXYZ(DataTable table, double x, double y, double z, DataParamType param)
        {
            return computeNodalValueAtXYZ(table.impl, x, y, z, param.ID);
        }
    }
}

// Stand-in for the host's managed server: nodal values interpolated at a point.
using Ixtador;
using Ixtador.Impl;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// Inverse-distance weighting (power 2) over the table's rows at their coordinates; a point on
    /// a node gives that node's value.
    /// </summary>
    public static class Mesh
    {
        public static double ComputeNodalValueAtXY(IDataTable table, double x, double y, uint param)
        {
            return Interpolate((DataTable)table, new[] { x, y }, param);
        }

        public static double ComputeNodalValueAtXYZ(IDataTable table, double x, double y, double z, uint param)
        {
            return Interpolate((DataTable)table, new[] { x, y, z }, param);
        }

        private static double Interpolate(DataTable table, double[] point, uint param)
        {
            uint[] coordinates = { DataParamType.eXCoord.ID, DataParamType.eYCoord.ID, DataParamType.eZCoord.ID };
            double weights = 0, sum = 0;
            for (int row = 0; row < table.Rows; ++row)
            {
                double distance2 = 0;
                for (int axis = 0; axis < point.Length; ++axis)
                {
                    double d = table[row, coordinates[axis]] - point[axis];
                    distance2 += d * d;
                }
                if (distance2 == 0)
                    return table[row, param];
                weights += 1 / distance2;
                sum += table[row, param] / distance2;
            }
            return sum / weights;
        }
    }
}

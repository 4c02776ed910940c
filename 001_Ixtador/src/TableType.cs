/*
 * Table kinds, cast to uint before DataTable.Load and Testing pass them on.
 */
namespace Ixtador
{
    public enum TableType
    {
        eNodeTable = 0,
        eGaussTable = 1,
        eGauss1DTable = 2,
        eNodePairTable = 3,
        eSurfaceLayerTable = 4,
        eHistoryNodeTable = 5,
        eTimeTable = 6,
        eStepTable = 7,
    }
}

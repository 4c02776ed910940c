// Stand-in for the host's managed server: the kind of result the current point belongs to.
using Ixtador;

namespace ixtador.mngsrv.impl
{
    public static class ResultContext
    {
        public static ResultType Type()
        {
            if (Testing.CurrentPoint == null)
                return ResultType.Undefined;
            switch ((TableType)Testing.CurrentPoint.Value.table)
            {
                case TableType.eNodeTable: return ResultType.Nodes;
                case TableType.eGaussTable: return ResultType.Gauss;
                case TableType.eGauss1DTable: return ResultType.BeamGauss;
                case TableType.eNodePairTable: return ResultType.NodePair;
                case TableType.eSurfaceLayerTable: return ResultType.Cover;
                case TableType.eHistoryNodeTable: return ResultType.History;
                case TableType.eTimeTable: return ResultType.Time;
                case TableType.eStepTable: return ResultType.TimeStep;
                default: return ResultType.Undefined;
            }
        }
    }
}

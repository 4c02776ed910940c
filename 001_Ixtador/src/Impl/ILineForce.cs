namespace Ixtador.Impl
{
    /// <summary>
    /// The host's server's force along a line; results are written into the force matrix.
    /// </summary>
    public interface ILineForce
    {
        void CalculateForce(IMatrix force, IMatrix ptIntersectBeginEnd, double baseAngle);

        void CalculateShearForce(IMatrix shearForce, IMatrix ptIntersectBeginEnd, double baseAngle);
    }
}

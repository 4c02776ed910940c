namespace Ixtador
{
    /// <summary>
    /// A force acting along a line
    /// </summary>
    public interface ILineForce
    {
        /// <summary>
        /// Results are written into the force matrix passed in; nothing is returned.
        /// </summary>
        void CalculateForce(Matrix force, Matrix ptIntersectBeginEnd, double baseAngle);

        void CalculateShearForce(Matrix shearForce, Matrix ptIntersectBeginEnd, double baseAngle);
    }
}

// Stand-in for the host's managed server: a geosynthetic whose force is its factored tensile
// capacity. The stand-in has no slope solver and no soil stresses.
using Ixtador.Impl;
using System;

namespace ixtador.mngsrv.impl
{
    /// <summary>
    /// ptIntersectBeginEnd is 3x2: the slip surface's intersection, the begin and the end point of
    /// the reinforcement; baseAngle is in degrees. The force is 2x1.
    /// </summary>
    public class ReinforcementGeosyntheticCalculated : ILineForce
    {
        public ReinforcementGeosyntheticCalculated(bool foSDependent, bool average, bool faceAnchorage,
            double tensileCapacity, double tensileCapacityReductionFactor, double pulloutReductionFactor,
            double forceOrientation, double surfaceAreaFactor, double interfaceShearAngle, double interfaceAdhesion)
        {
            Average = average;
            FaceAnchorage = faceAnchorage;
            TensileCapacity = tensileCapacity;
            TensileCapacityReductionFactor = tensileCapacityReductionFactor;
            PulloutReductionFactor = pulloutReductionFactor;
            ForceOrientation = forceOrientation;
        }

        /// <summary>
        /// True for the distributed (Average) integration, false for the concentrated (Point) one.
        /// </summary>
        public bool Average { get; }
        protected bool FaceAnchorage { get; }
        protected double TensileCapacity { get; }
        protected double TensileCapacityReductionFactor { get; }
        protected double PulloutReductionFactor { get; }
        protected double ForceOrientation { get; }

        /// <summary>
        /// The force the reinforcement carries across the slip surface.
        /// </summary>
        protected virtual double Force(double[,] pts)
        {
            return TensileCapacity / TensileCapacityReductionFactor;
        }

        protected static double Length(double[,] pts, int from, int to)
        {
            return Math.Sqrt(Math.Pow(pts[to, 0] - pts[from, 0], 2) + Math.Pow(pts[to, 1] - pts[from, 1], 2));
        }

        /// <summary>
        /// The force's size and angle, and the reinforcement's angle alpha, in radians.
        /// </summary>
        private (double force, double theta, double alpha) Solve(IMatrix result, IMatrix ptIntersectBeginEnd, double baseAngle)
        {
            if (ptIntersectBeginEnd.Rows != 3 || ptIntersectBeginEnd.Columns != 2 || result.Rows != 2 || result.Columns != 1)
                throw new ArgumentException("The points must be 3x2 and the force 2x1");
            double[,] pts = ptIntersectBeginEnd.As2DArray();
            double alpha = Math.Atan2(pts[2, 1] - pts[1, 1], pts[2, 0] - pts[1, 0]);
            double theta = alpha + ForceOrientation * (baseAngle * Math.PI / 180 - alpha);
            return (Force(pts), theta, alpha);
        }

        public void CalculateForce(IMatrix force, IMatrix ptIntersectBeginEnd, double baseAngle)
        {
            var (f, theta, _) = Solve(force, ptIntersectBeginEnd, baseAngle);
            force.Assign(new[,] { { f * Math.Cos(theta) }, { f * Math.Sin(theta) } });
        }

        public void CalculateShearForce(IMatrix shearForce, IMatrix ptIntersectBeginEnd, double baseAngle)
        {
            var (f, theta, alpha) = Solve(shearForce, ptIntersectBeginEnd, baseAngle);
            double across = f * Math.Sin(theta - alpha);
            shearForce.Assign(new[,] { { -across * Math.Sin(alpha) }, { across * Math.Cos(alpha) } });
        }
    }
}

// Stand-in for the host's managed server: a geosynthetic whose force is its factored tensile
// capacity, limited by its pullout resistance.
namespace ixtador.mngsrv.impl
{
    public class ReinforcementGeosyntheticPulloutResistance : ReinforcementGeosyntheticCalculated
    {
        private readonly double bondPullOutResistance;

        public ReinforcementGeosyntheticPulloutResistance(bool foSDependent, bool average, bool faceAnchorage,
            double tensileCapacity, double tensileCapacityReductionFactor, double bondPullOutResistance,
            double pulloutReductionFactor, double forceOrientation)
            : base(foSDependent, average, faceAnchorage, tensileCapacity, tensileCapacityReductionFactor,
                  pulloutReductionFactor, forceOrientation, 0, 0, 0)
        {
            this.bondPullOutResistance = bondPullOutResistance;
        }

        /// <summary>
        /// No more than the pullout resistance beyond the slip surface, nor, without face
        /// anchorage, the one in front of it.
        /// </summary>
        protected override double Force(double[,] pts)
        {
            double force = base.Force(pts);
            force = System.Math.Min(force, bondPullOutResistance * Length(pts, 0, 2) / PulloutReductionFactor);
            if (!FaceAnchorage)
                force = System.Math.Min(force, bondPullOutResistance * Length(pts, 1, 0) / PulloutReductionFactor);
            return force;
        }
    }
}

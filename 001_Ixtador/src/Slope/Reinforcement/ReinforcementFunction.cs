/*
 * Builds reinforcement force calculators backed by objects from the interop assembly. ReinfImpl's
 * factory methods check the property structs' nullable fields and throw before anything is created
 * if a required value is unset or out of range. They then pass the values, with IntegrationOption
 * turned into a bool, to the interop constructor. Geosynthetic picks the kind by which
 * SetProperties overload is called, and the force methods forward to whichever impl was set last.
 */
using System;

namespace Ixtador.Slope.Reinforcement
{
    /// <summary>
    /// Addition properties used in the creation of the Geosynthetic Calculated reinforcement type
    /// </summary>
    public struct GeosyntheticCalculatedProperties
    {
        /// <summary>
        /// All ten fields must have a value for CreateGeosyntheticCalculated to build anything;
        /// nullable types let an unset field be told apart from zero.
        /// </summary>
        public bool? foSDependent;
        public IntegrationOption? integrationOption;
        public bool? faceAnchorage;
        public double? tensileCapacity;
        public double? tensileCapacityReductionFactor;
        public double? pulloutReductionFactor;
        public double? forceOrientation;
        public double? surfaceAreaFactor;
        public double? interfaceShearAngle;
        public double? interfaceAdhesion;
    }

    /// <summary>
    /// Addition properties used in the creation of the Geosynthetic Pullout reinforcement type
    /// </summary>
    public struct GeosyntheticPulloutResistanceProperties
    {
        /// <summary>
        /// All eight fields must have a value for CreateGeosynthetic to succeed.
        /// </summary>
        public bool? foSDependent;
        public IntegrationOption? integrationOption;
        public bool? faceAnchorage;
        public double? tensileCapacity;
        public double? tensileCapacityReductionFactor;
        public double? pulloutReductionFactor;
        public double? forceOrientation;
        public double? bondPullOutResistance;
    }

    /// <summary>
    /// Class describing the available options on how to integrate the mobilized force along a Reinforcement element
    /// </summary>
    public enum IntegrationOption
    {
        /// <summary>
        /// Point is shown as Concentrated. The factories pass true for Average and false for Point.
        /// </summary>
        [Label("Concentrated")]
        Point,
        [Label("Distributed")]
        Average
    }

    /// <summary>
    /// A wrapper for the underlying C++ implementation
    /// </summary>
    public class ReinfImpl : ILineForce
    {
        /// <summary>
        /// Adds three checks to the common ones: surfaceAreaFactor and interfaceAdhesion must be
        /// set, and interfaceShearAngle must be set and above 0, so an angle of 0 is rejected.
        /// </summary>
        protected static Ixtador.Impl.ILineForce CreateGeosyntheticCalculated(GeosyntheticCalculatedProperties calcProps)
        {
            bool isValid = ValidGeosyntheticCommonProperties(
                        calcProps.foSDependent,
                        calcProps.integrationOption,
                        calcProps.faceAnchorage,
                        calcProps.tensileCapacity,
                        calcProps.tensileCapacityReductionFactor,
                        calcProps.pulloutReductionFactor,
                        calcProps.forceOrientation)
                        && calcProps.surfaceAreaFactor.HasValue
                        && calcProps.interfaceShearAngle.HasValue && calcProps.interfaceShearAngle > 0
                        && calcProps.interfaceAdhesion.HasValue;
            if (!isValid)
            {
                throw new Exception("Invalid parameters for creating Geosynthetic Calculated Reinforcement");
            }
            else
            {
                // Arguments go in struct field order, with integrationOption reduced to a bool.
                // Activator matches the constructor by these argument types and positions.
                return Ixtador.Factory.CreateObject<Ixtador.Impl.ILineForce>(Ixtador.Factory.GetType("ReinforcementGeosyntheticCalculated")
                    , calcProps.foSDependent.Value
                    , calcProps.integrationOption.Value == IntegrationOption.Average
                    , calcProps.faceAnchorage.Value
                    , calcProps.tensileCapacity.Value
                    , calcProps.tensileCapacityReductionFactor.Value
                    , calcProps.pulloutReductionFactor.Value
                    , calcProps.forceOrientation.Value
                    , calcProps.surfaceAreaFactor.Value
                    , calcProps.interfaceShearAngle.Value
                    , calcProps.interfaceAdhesion.Value);
            }
        }

        /// <summary>
        /// Unlike the calculated case, bondPullOutResistance goes sixth, ahead of
        /// pulloutReductionFactor and forceOrientation, so reordering these changes which
        /// constructor parameter gets which value.
        /// </summary>
        protected static Ixtador.Impl.ILineForce CreateGeosynthetic(GeosyntheticPulloutResistanceProperties pulloutProps)
        {
            bool isValid = ValidGeosyntheticCommonProperties(
                         pulloutProps.foSDependent,
                         pulloutProps.integrationOption,
                         pulloutProps.faceAnchorage,
                         pulloutProps.tensileCapacity,
                         pulloutProps.tensileCapacityReductionFactor,
                         pulloutProps.pulloutReductionFactor,
                         pulloutProps.forceOrientation)
                                && pulloutProps.bondPullOutResistance.HasValue;

            if (!isValid)
            {
                throw new Exception("Invalid parameters for creating Geosynthetic Pullout Reinforcement");
            }
            else
            {
                return Ixtador.Factory.CreateObject<Ixtador.Impl.ILineForce>(Ixtador.Factory.GetType("ReinforcementGeosyntheticPulloutResistance")
                    , pulloutProps.foSDependent.Value
                    , pulloutProps.integrationOption.Value == IntegrationOption.Average
                    , pulloutProps.faceAnchorage.Value
                    , pulloutProps.tensileCapacity.Value
                    , pulloutProps.tensileCapacityReductionFactor.Value
                    , pulloutProps.bondPullOutResistance.Value
                    , pulloutProps.pulloutReductionFactor.Value
                    , pulloutProps.forceOrientation.Value);
            }
        }

        /// <summary>
        /// Checks the seven fields that both property kinds share. Both reduction factors must be
        /// above 0 and forceOrientation must lie within 0 to 1 inclusive, so 1.2 or -0.1 fails
        /// while 0 and 1 pass. tensileCapacity only needs a value.
        /// </summary>
        private static bool ValidGeosyntheticCommonProperties(
            bool? foSDependent,
            IntegrationOption? integrationOption,
            bool? faceAnchorage,
            double? tensileCapacity,
            double? tensileCapacityReductionFactor,
            double? pulloutReductionFactor,
            double? forceOrientation)
        {
            return foSDependent.HasValue
                   && integrationOption.HasValue
                   && faceAnchorage.HasValue
                   && tensileCapacity.HasValue
                   && tensileCapacityReductionFactor.HasValue && tensileCapacityReductionFactor > 0
                   && pulloutReductionFactor.HasValue && pulloutReductionFactor > 0
                   && forceOrientation.HasValue && forceOrientation >= 0 && forceOrientation <= 1;
        }

        /// <summary>
        /// Wraps an implementation that already exists instead of building one from properties.
        /// </summary>
        private ReinfImpl(Ixtador.Impl.ILineForce other)
        {
            impl = other;
        }

        /// <summary>
        /// impl stays null until a subclass sets it, so the force methods need SetProperties to be
        /// called first.
        /// </summary>
        public ReinfImpl()
        {
        }

        /// <summary>
        /// Both matrices must be non-null, since their impl fields are read and passed on.
        /// </summary>
        public void CalculateForce(Matrix force, Matrix ptIntersectBeginEnd, double baseAngle)
        {
            impl.CalculateForce(force.impl, ptIntersectBeginEnd.impl, baseAngle);
        }

        public void CalculateShearForce(Matrix shearForce, Matrix ptIntersectBeginEnd, double baseAngle)
        {
            impl.CalculateShearForce(shearForce.impl, ptIntersectBeginEnd.impl, baseAngle);
        }

        internal Ixtador.Impl.ILineForce impl;
    };

    /// <summary>
    /// A wrapper around underlying C++ implementation of an abstract Geosynthetic
    /// </summary>
    public class Geosynthetic : ReinfImpl
    {
        /// <summary>
        /// If validation throws, the assignment never happens and the previous impl stays in place.
        /// </summary>
        public void SetProperties(GeosyntheticPulloutResistanceProperties pulloutProps)
        {
            impl = CreateGeosynthetic(pulloutProps);
        }

        /// <summary>
        /// Switches this object to the calculated kind, replacing any pullout implementation set
        /// before.
        /// </summary>
        public void SetProperties(GeosyntheticCalculatedProperties calcProps)
        {
            impl = CreateGeosyntheticCalculated(calcProps);
        }
    }
}

/*
 * Declares shared enumerations whose members carry display text through the Label attribute: six
 * durations from 1 to 120 years, three grain classes bounded by D90 size, and a choice of force
 * distribution.
 */
using Ixtador;
using Ixtador.Slope;
using Ixtador.Slope.Reinforcement;

namespace Weltavex
{
    #region Enums
    public enum CommonA1
    {
        [Label("1 year")]
        Year1,
        [Label("2 years")]
        Year2,
        [Label("5 years")]
        Year5,
        [Label("10 years")]
        Year10,
        [Label("60 years")]
        Year60,
        [Label("120 years")]
        Year120
    }

    public enum CommonA2
    {
        [Label("Fine Grain, D90 < 2mm")]
        FineGrain,
        [Label("Mixed Grain, D90 < 32mm")]
        MixedGrain,
        [Label("Coarse Grain, D90 < 63mm")]
        CoarseGrain
    }

    /// <summary>
    /// FortracMDT_ISO.Initialize turns Distributed into IntegrationOption.Average and any other
    /// value into IntegrationOption.Point.
    /// </summary>
    public enum ForceDistributionType
    {
        Distributed,
        Concentrated
    }
    #endregion
}

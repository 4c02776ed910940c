/*
 * Result kinds reported by ResultContext.Type. ResultContext.ID maps only Nodes, Gauss, Elements
 * and ElementNodes to an instance number. Count, 22, equals the number of kinds numbered 0 to 21.
 */
namespace Ixtador
{
    public enum ResultType
    {
        Undefined = 0,
        Nodes = 1,
        Elements = 2,
        Gauss = 3,
        ElementNodes = 4,
        Time = 5,
        NodePair = 6,
        Cover = 7,
        History = 8,
        TimeStep = 9,
        FlowPath = 10,
        SlipSurf = 11,
        CriticalSlipSurf = 12,
        Slice = 13,
        Interslice = 14,
        LambdaFOS = 15,
        ParticleGas = 16,
        Sample = 17,
        Probabilistic = 18,
        Iteration = 19,
        BeamGauss = 20,
        ParticleSolute = 21,
        Count = 22,
    }
}

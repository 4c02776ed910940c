/*
 * Declares an enumeration with two unit systems: metric and imperial.
 */
namespace Ixtador
{
    public enum UnitSystem
    {
        Metric,
        Imperial
    }
}

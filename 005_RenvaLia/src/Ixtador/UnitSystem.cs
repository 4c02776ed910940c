/*
 * Lists the two unit systems, metric and imperial, that values are converted and labelled for.
 */
namespace Ixtador
{
	public enum UnitSystem
	{
		Metric = 0,
		Imperial = 1
	}
}

/*
 * Declares the two force distribution choices and the three soil groups, each soil carrying a
 * label with its grain size.
 */
namespace RenvaLia
{
	public enum ForceDistributionType
	{
		Distributed = 0,
		Concentrated = 1
	}

	public enum SoilType
	{
		[Ixtador.Label("Coarse Gravel (D50 - 22 mm)")]
		CoarseGravel = 0,
		[Ixtador.Label("Sand and Gravel (D50 - 6 mm)")]
		SandGravel = 1,
		[Ixtador.Label("Silty Sand/Silt/Clay (D50 - 1 mm)")]
		SiltySand = 2
	}
}

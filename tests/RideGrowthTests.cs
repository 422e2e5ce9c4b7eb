/*
 * Checks CRideGrowth's per-ability growth value against race data that holds one ability that grew
 * and one that did not.
 */
using Xunit;

public class RideGrowthTests
{
	[Fact]
	public void AbilityGrowsByItsTableValueOnlyWhenItGrewInTheRace()
	{
		var race = new RaceData();
		// Clears all nine slots to -1 so that only the two abilities set below are present.
		for (int i = 0; i < 9; i++) race.iAbiID[i] = -1;
		race.iAbiID[0] = 5;
		race.bAbiGrow[0] = true;
		race.iAbiID[1] = 7;
		race.bAbiGrow[1] = false;
		var growth = new CRideGrowth();
		growth.Init(new ServerData(), race);

		Assert.Equal(18, growth.GetRideGrowValAbi(5));
		Assert.Equal(0, growth.GetRideGrowValAbi(7));
		Assert.Equal(0, growth.GetRideGrowValAbi(9));
		Assert.Equal(0, growth.GetRideGrowValAbi(-1));
	}
}

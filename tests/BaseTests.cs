/*
 * Checks SnapInDescription.DisplayName: the bare name by default, "Grab (V3)" for version 3, and
 * an assigned name replacing both.
 */
using Base;
using Xunit;

namespace Tests
{
	public class BaseTests
	{
		[Fact]
		public void DisplayNameShowsVersionOnlyPastOne()
		{
			Assert.Equal("Grab", new SnapInDescription("Grab", "Grabber").DisplayName);
			Assert.Equal("Grab (V3)", new SnapInDescription("Grab", "Grabber", 3).DisplayName);
			var named = new SnapInDescription("Grab", "Grabber", 3) { DisplayName = "My grab" };
			Assert.Equal("My grab", named.DisplayName);
		}
	}
}

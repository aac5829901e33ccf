using Xunit;
using Xceed.Chart.Standard;

namespace Xceed.Chart.Tests
{
	public class SmokeTests
	{
		[Fact]
		public void LineCanRender()
		{
			Assert.True(new LineProperties(1, System.Drawing.Color.Red).CanRender());
		}
	}
}

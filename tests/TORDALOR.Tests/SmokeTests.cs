using Xunit;

namespace TORDALOR.Tests
{
	public class SmokeTests : AppTest
	{
		[Fact]
		public void StartShowsLogin()
		{
			StartPhone();
			Assert.IsType<TORDALOR.Views.LoginPage>(Screen.Page);
		}
	}
}

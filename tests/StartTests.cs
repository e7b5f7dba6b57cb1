using UnityEngine;
using Xunit;

public class StartTests : GameTest
{
	[Fact]
	public void BootShowsATipSetsUpTheStoreAndLoadsTheMenu()
	{
		Load("splash");
		Wait(9.5f);
		Assert.Contains(Text("Tips"), new[] { TipsController.TIP_1, TipsController.TIP_2, TipsController.TIP_3 });
		Wait(2.5f);
		Assert.Equal("menu", Engine.CurrentScene);
		IAPController.Instance.EarnGold(40);
		Assert.Equal(40, IAPController.Instance.GetGoldBalance());
	}
}

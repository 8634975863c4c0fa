using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	public MenuTests() : base(0) { }

	[Fact]
	public void DifficultyCyclesTheModifierAndItsLabel()
	{
		Do("click Options", "wait 1");
		Assert.Equal("DIFFICULTY: HARD", Text("Difficulty"));
		Do("click Difficulty");
		Assert.Equal(3.5f, PlayerPrefs.GetFloat("ZombiesModifier"));
		Assert.Equal("DIFFICULTY: IMPOSSIBLE", Text("Difficulty"));
		Do("click Difficulty", "click Difficulty");
		Assert.Equal("DIFFICULTY: NORMAL", Text("Difficulty"));
	}
}

using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MenuTests
{
	[Fact]
	public void Quit_asks_to_quit_and_play_loads_the_level()
	{
		Program.Start();
		Program.Do("click Quit");
		Assert.True(Application.quitAsked);
		Program.Do("click Play");
		Assert.Equal("Level", Engine.activeScene);
	}
}

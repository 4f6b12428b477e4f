/*
 * Checks parts of the game's own framework on EngineHost: timed actions, button hit-testing and
 * spec table loading, each in a fresh GameRun.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FrameworkTests
{
	[Fact]
	public void ActionsRunOnEngineTimeInSequence()
	{
		using (GameRun g = new GameRun())
		{
			GLUILayer layer = GLUILayer.Create();
			MainApp.instance.scene.AddChild(layer);
			layer.RunAction(GLSequence.Create(new GLAction[] { GLDelay.Create(0.5f), GLMoveBy.Create(layer, 1.0f, new Vector2(300, 0)) }));
			// Each frame is 1/30 s: 15 frames end the 0.5 s delay with x still 0, 15 more reach
			// the middle of the 1 s move (about 150), and 30 more finish it at 300.
			g.Frames(15);
			Assert.Equal(0f, layer.position.x, 1);
			g.Frames(15);
			Assert.InRange(layer.position.x, 140f, 160f);
			g.Frames(30);
			Assert.Equal(300f, layer.position.x, 1);
		}
	}

	[Fact]
	public void ButtonRaisesClickedOnlyForATouchEndingInside()
	{
		using (GameRun g = new GameRun())
		{
			GLUIButton button = GLUIButton.Create();
			button.SetContentSize(200, 100);
			button.SetPosition(500, 500);
			MainApp.instance.scene.AddChild(button);
			int nClicked = 0;
			button.Clicked += (s, e) => nClicked++;
			EngineHost.Tap(600, 550);
			g.Frames(3);
			Assert.Equal(1, nClicked);
			// The drag queues 8 touches (Began, 6 Moved, Ended), one per frame, so 10 frames play
			// all of them; a touch ending outside the button must not click.
			EngineHost.Drag(600, 550, 1200, 900);
			g.Frames(10);
			Assert.Equal(1, nClicked);
		}
	}

	[Fact]
	public void TablesLoadWithoutFailures()
	{
		using (GameRun g = new GameRun())
		{
			g.Frames(10);
			Assert.DoesNotContain(g.Log, s => s.Contains("File Load Failed"));
			Assert.NotNull(Singleton<SpecManager>.Instance.GetSpec_Hero(1101));
		}
	}
}

/*
 * Checks small sample components, each on an empty scene. Every test makes the component, wires
 * its fields by hand, then runs frames or calls a method directly. It asserts what the component
 * leaves behind: label text, listener order, a message reaching the other buttons, angular
 * velocity, the playing clip, added Animation components or JSON text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class SampleTests : EngineTest
{
	[Fact]
	public void MvcControllerSetsNameAndMoneyASecondAfterAwakeAndTheViewShowsThem()
	{
		Make<MVCSample>("Sample");
		var view = Make<MVCView>("View");
		view.userNameLabel = Make<UILabel>("Name");
		view.userMoneyLabel = Make<UILabel>("Money");
		// At 0.9 seconds the labels are still empty, and at 1.1 they hold the controller's values.
		// This pins the one-second delay from both sides.
		EngineLoop.Run(0.9f);
		Assert.Equal("", view.userNameLabel.text);
		EngineLoop.Run(0.2f);
		Assert.Equal("Test", view.userNameLabel.text);
		Assert.Equal("123123", view.userMoneyLabel.text);
	}

	[Fact]
	public void MvvmViewModelNotifiesItsListenersOfChangedProperties()
	{
		var viewModel = new TestUserViewModel();
		var changed = new List<string>();
		viewModel.PropertyChanged += changed.Add;
		viewModel.UserName = "Tester";
		viewModel.UserMoney = 1000;
		// Setting UserMoney to the value it already holds raises no event, so only two names are
		// recorded.
		viewModel.UserMoney = 1000;
		Assert.Equal(new[] { "UserName", "UserMoney" }, changed);
	}

	[Fact]
	public void MediatorHandsBtnViewsMessageToEveryRegisteredButtonWithItsSenderName()
	{
		Make<MediatorSample>("Sample");
		var view = Make<BtnView>("BtnView");
		var book = Make<BtnBook>("BtnBook");
		var search = Make<BtnSearch>("BtnSearch");
		EngineLoop.Frame();
		// The frame runs each component's start-up. The invocation list then shows all three
		// buttons registered on the view's mediator, in the order they were made.
		Assert.Equal(new object[] { view, book, search }, view.mediator.messageReceived.GetInvocationList().Select(d => d.Target));

		var from = new List<string>();
		view.mediator.messageReceived += (message, sender) => from.Add(sender);
		view.Send("hello");
		Assert.Equal(new[] { view.name }, from);
		// A button skips its own message: its Receive formats no log line for it.
		Assert.Equal(0, Allocated(() => view.Receive("hello", view.name)));
		Assert.NotEqual(0, Allocated(() => view.Receive("hello", book.name)));
	}

	static long Allocated(System.Action receive)
	{
		// The first call runs unmeasured, so one-time allocations of a first call are not counted.
		// Only the bytes the second call allocates on this thread are returned.
		receive();
		long before = System.GC.GetAllocatedBytesForCurrentThread();
		receive();
		return System.GC.GetAllocatedBytesForCurrentThread() - before;
	}

	[Fact]
	public void WheelSpinAppliesItsTorque()
	{
		var wheel = Make<wheelSpinTest>("Wheel");
		wheel.rigidObj = wheel.gameObject.AddComponent<Rigidbody2D>();
		wheel.power = 500f;
		wheel.spinStart();
		// The test expects spinStart to set the rigidbody's angular velocity to exactly the power
		// value, 500.
		Assert.Equal(500f, wheel.rigidObj.angularVelocity);
	}

	[Fact]
	public void BonusAnimationTestPlaysItsClip()
	{
		var test = Make<bonusGame_aniControll_test>("Test");
		test.aniObj = new GameObject("Bonus");
		Animation ani = MakeAnimation(test.aniObj, "idle", "win");
		test.aniPlay("win");
		Assert.True(ani.IsPlaying("win"));
		Assert.False(ani.IsPlaying("idle"));
	}

	[Fact]
	public void GameTestToolAddsAnimationsToItsCharacters()
	{
		var tool = Make<STS_gameTestTool>("Tool");
		tool.character = new[] { new GameObject("A"), new GameObject("B") };
		EngineLoop.Frame();
		Assert.All(tool.character, c => Assert.NotNull(c.GetComponent<Animation>()));
	}

	[Fact]
	public void JsonTestWritesItsFourObjectsAsJson()
	{
		var test = Make<JsonTest>("JsonTest");
		test.betGroups = new[] { new TableBetGroupInfomation { ID = 1, Min_Bet = 100, Max_Bet = 10000 } };
		test.chipInfos = new[] { new Baccarat.ChipInfomation { ID = 1, User_Chip = 100 } };
		test.enterTable = new EnterTableInfo();
		test.gameResult = new BaccaratGameResult { payout = new PayOutData[0] };
		EngineLoop.Frame();
		// LitJson writes fields typed as double with a decimal point (100.0) and int fields
		// plainly (0). An empty scoreboard array comes out as [].
		Assert.Equal("[{\"ID\":1,\"Min_Bet\":100.0,\"Max_Bet\":10000.0,\"Min_Level\":0}]", LitJson.JsonMapper.ToJson(test.betGroups));
		Assert.Equal("[{\"ID\":1,\"User_Chip\":100.0}]", LitJson.JsonMapper.ToJson(test.chipInfos));
		Assert.Equal("{\"table\":{\"num\":0,\"scoreboard\":[]}}", LitJson.JsonMapper.ToJson(test.enterTable));
		Assert.StartsWith("{\"win\":0,", LitJson.JsonMapper.ToJson(test.gameResult));
	}
}

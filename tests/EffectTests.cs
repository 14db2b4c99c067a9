/*
 * Drives the effect, blink, number-display, event-bus and Bezier components through EngineLoop,
 * advancing engine time with Run or Frame and then checking object activity, sprite names,
 * positions or delivered messages. Every class derives from EngineTest, so each test starts on an
 * empty scene at time zero, and Make puts each component on a fresh active GameObject. Receiver
 * records the messages a component sends, so a test can check the visible result and the
 * notification together. Most timings straddle a component's threshold, with one run just short of
 * it and one just past it.
 */
using System.Collections.Generic;
using UnityEngine;
using Xunit;

/// <summary>
/// Components that switch objects on or off once a set time has passed, checked just before and
/// just after each limit.
/// </summary>
public class TimedEffectTests : EngineTest
{
	/// <summary>
	/// The 1 s timeOut is checked from both sides, and then again after the object is switched back
	/// on.
	/// </summary>
	[Fact]
	public void TimedDeactivatorHidesAfterTimeOutAndRearms()
	{
		var timed = Make<TimedDeactivator>("Effect");
		timed.timeOut = 1f;
		timed.setActive = true;
		// 0.9 s is below the 1 s timeOut, so the object must still be active; the next 0.2 s
		// brings the total to 1.1 s, which is past it.
		EngineLoop.Run(0.9f);
		Assert.True(timed.gameObject.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.False(timed.gameObject.activeSelf);

		// Switching the object back on must start a new countdown, so a further 1.1 s hides it
		// again rather than leaving it up.
		timed.gameObject.SetActive(true);
		EngineLoop.Run(1.1f);
		Assert.False(timed.gameObject.activeSelf);
	}

	[Fact]
	public void AutoHideStartsHiddenAndHidesAgainAfterItsTime()
	{
		var hide = Make<AutoHide>("Toast");
		hide.HideTime = 0.5f;
		// No frame has run yet, so AutoHide must hide its object as soon as it is added.
		Assert.False(hide.gameObject.activeSelf);

		hide.gameObject.SetActive(true);
		// 0.4 s is under the 0.5 s HideTime; another 0.2 s makes 0.6 s, which is past it.
		EngineLoop.Run(0.4f);
		Assert.True(hide.gameObject.activeSelf);
		EngineLoop.Run(0.2f);
		Assert.False(hide.gameObject.activeSelf);
	}

	[Fact]
	public void ActiveControllerShowsTheObjectAfterTheDuration()
	{
		var target = new GameObject("Target");
		target.SetActive(false);
		var controller = Make<ActiveController>("Controller");
		controller.m_Object = target;
		controller.m_bDuration = 0.5f;
		controller.m_bShow = true;
		// At 0.3 s the 0.5 s duration has not passed, so the target is still hidden; at 0.6 s
		// m_bShow must have taken effect.
		EngineLoop.Run(0.3f);
		Assert.False(target.activeSelf);
		EngineLoop.Run(0.3f);
		Assert.True(target.activeSelf);
	}

	[Fact]
	public void EffectAutoCloseHidesAndTellsTheReceiverWhenTheAnimationStops()
	{
		// strMessage names the method that is called on the receiver, so Receiver records "Closed"
		// and not its EffectAutoClose entry.
		var receiver = Make<Receiver>("Receiver");
		var background = new GameObject("BG");
		var close = Make<EffectAutoClose>("Effect");
		var ani = new GameObject("Ani");
		Animation animation = MakeAnimation(ani, "aniWin");
		close.Ani = ani;
		close.EffectBG = background;
		close.obReceiver = receiver.gameObject;
		close.strMessage = "Closed";
		// The clip is started before SetEffectShow, and the effect stays up for as long as it
		// plays, here 0.5 s.
		animation.Play();
		close.SetEffectShow();
		EngineLoop.Run(0.5f);
		Assert.True(close.gameObject.activeSelf);

		// Stopping the clip is the trigger: one frame later the effect and EffectBG are both
		// hidden, and the message has arrived exactly once.
		animation.Stop();
		EngineLoop.Frame();
		Assert.False(close.gameObject.activeSelf);
		Assert.False(background.activeSelf);
		Assert.Equal(new[] { "Closed" }, receiver.got);
	}

	[Fact]
	public void EffectAnimationShowsEachEffectForItsDurationAfterItsDelay()
	{
		var effect = new GameObject("Spark");
		effect.SetActive(false);
		var animation = Make<EffectAnimation>("Effects");
		// A single entry, which should be visible from 0.5 s to 1.5 s after Play.
		animation.aniData.Add(new EffectAniData { effectObject = effect, delay = 0.5f, duration = 1f });
		animation.Play();
		// At 0.3 s the delay has not run out; at 0.8 s the effect is inside its window; at 1.8 s
		// the 1 s duration is over.
		EngineLoop.Run(0.3f);
		Assert.False(effect.activeSelf);
		EngineLoop.Run(0.5f);
		Assert.True(effect.activeSelf);
		EngineLoop.Run(1f);
		Assert.False(effect.activeSelf);
	}

	[Fact]
	public void AnimationRelayStepsThroughItsFramesAndHidesTheRootAtTheEnd()
	{
		var root = new GameObject("WinRoot");
		var relay = Make<AnimationRelay>("Relay");
		// The relay sits under the root that it later hides, and Frames parents both frame sets to
		// that same root.
		relay.transform.SetParent(root.transform);
		relay.m_Root = root;
		relay.m_AniDuration = 0.5f;
		relay.m_AniEndTime = 0.5f;
		relay.m_Animation1 = Frames(root, "A", 3);
		relay.m_Animation2 = Frames(root, "B", 3);
		// Initionalize leaves only the first frame of m_Animation2 shown.
		relay.Initionalize();
		Assert.Equal(new[] { true, false, false }, Shown(relay.m_Animation2));

		// At 0.6 s one 0.5 s step has passed, so both sets show their second frame. At 1.1 s the
		// second set is on its last frame and the root is still up. After m_AniEndTime more, the
		// root is hidden and the second set is back on its first frame.
		EngineLoop.Run(0.6f);
		Assert.Equal(new[] { false, true, false }, Shown(relay.m_Animation1));
		Assert.Equal(new[] { false, true, false }, Shown(relay.m_Animation2));
		EngineLoop.Run(0.5f);
		Assert.Equal(new[] { false, false, true }, Shown(relay.m_Animation2));
		Assert.True(root.activeSelf);
		EngineLoop.Run(0.5f);
		Assert.False(root.activeSelf);
		Assert.Equal(new[] { true, false, false }, Shown(relay.m_Animation2));
	}

	/// <summary>
	/// Creates count children named name plus their index, such as A0, A1 and A2, all under root
	/// and all left active.
	/// </summary>
	static GameObject[] Frames(GameObject root, string name, int count)
	{
		var frames = new GameObject[count];
		for (int i = 0; i < count; i++)
		{
			frames[i] = new GameObject(name + i);
			frames[i].transform.SetParent(root.transform);
		}
		return frames;
	}

	/// <summary>
	/// Reads each frame's activeSelf in array order, so a set can be compared with a pattern such
	/// as true, false, false.
	/// </summary>
	static bool[] Shown(GameObject[] frames) { return System.Array.ConvertAll(frames, f => f.activeSelf); }
}

/// <summary>
/// Clip switching and colour copying on symbol sprites.
/// </summary>
public class SymbolBlinkTests : EngineTest
{
	[Fact]
	public void SpriteAniSwitchesBetweenIdleAndPlayClips()
	{
		var blink = Make<SpriteAni>("Symbol");
		blink.mAni = MakeAnimation(blink.gameObject, "idle", "bling");
		blink.mAniName = new[] { "idle", "bling" };
		// The test expects AniPlay to play "bling", the second entry of mAniName, and StopAniPlay
		// to return to "idle", the first.
		blink.AniPlay();
		Assert.True(blink.mAni.IsPlaying("bling"));
		Assert.False(blink.mAni.IsPlaying("idle"));
		blink.StopAniPlay();
		Assert.True(blink.mAni.IsPlaying("idle"));
		Assert.False(blink.mAni.IsPlaying("bling"));
	}

	[Fact]
	public void ColorAlphaChangeCopiesTheAnimatedColourUntilTheAnimationEnds()
	{
		var sprite = Make<UISprite>("Symbol");
		var change = sprite.gameObject.AddComponent<ColorAlphaChange>();
		change.mAni = MakeAnimation(sprite.gameObject, "AniBonus", "AniBonusStop");
		// Only Red and Alpha are set, so after one frame the sprite is expected to read (0.5, 1,
		// 1, 0.25), with the other channels left at 1.
		change.Red = 0.5f;
		change.Alpha = 0.25f;
		EngineLoop.Frame();
		Assert.Equal(new Color(0.5f, 1f, 1f, 0.25f), sprite.color);

		// The copy repeats each frame while the animation runs, so a new Alpha of 0.75 shows on
		// the next frame.
		change.Alpha = 0.75f;
		EngineLoop.Frame();
		Assert.Equal(0.75f, sprite.alpha);

		// Once StopAniPlay is called the copying ends: Alpha 0.1 is ignored, the sprite goes back
		// to white, and AniBonusStop plays.
		change.StopAniPlay();
		change.Alpha = 0.1f;
		EngineLoop.Frame();
		Assert.Equal(Color.white, sprite.color);
		Assert.True(change.mAni.IsPlaying("AniBonusStop"));
	}
}

/// <summary>
/// NewDigitalNumber laid out as a row of digit sprites, and NumberFlow counting up a label.
/// </summary>
public class NumberDisplayTests : EngineTest
{
	/// <summary>
	/// The digit prefab is 20 wide, which is why the positions below step by 20. The resize lists
	/// are empty, and one frame lets the number start.
	/// </summary>
	NewDigitalNumber MakeNumber()
	{
		var prefab = Make<UISprite>("Digit");
		prefab.width = 20;
		var number = Make<NewDigitalNumber>("WinNumber");
		number.gb_NumberPrefab = prefab.gameObject;
		number.strReSizeX = number.strReSizeY = new string[0];
		EngineLoop.Frame();
		return number;
	}

	/// <summary>
	/// Takes the text after "Num_" in each child sprite's name, in child order, so a separator
	/// sprite comes back as its own character, such as ','.
	/// </summary>
	static string Shown(NewDigitalNumber number)
	{
		var names = new List<string>();
		foreach (Transform digit in number.transform) names.Add(digit.GetComponent<UISprite>().spriteName.Substring("Num_".Length));
		return string.Concat(names);
	}

	[Fact]
	public void NewDigitalNumberCountsUpAndShowsTheValueAsDigitSprites()
	{
		NewDigitalNumber number = MakeNumber();
		var receiver = Make<Receiver>("Receiver");
		number.obReceiver = receiver.gameObject;
		number.bNumberCounting = true;
		number.fUpdateTime = 1f;
		// With bNumberCounting the value climbs over fUpdateTime, so halfway through it must lie
		// strictly between the start and the goal.
		number.InitNumber(1234);
		EngineLoop.Run(0.5f);
		double halfway = double.Parse(Shown(number));
		Assert.InRange(halfway, 1, 1233);

		EngineLoop.Run(1f);
		// Once the count ends, five sprites spell 1,234 (four digits and one separator), placed
		// left to right at x = 0, 20, 40, 60 and 80, and the receiver is told once.
		Assert.Equal("1,234", Shown(number));
		Assert.Equal(new[] { 0f, 20f, 40f, 60f, 80f }, System.Array.ConvertAll(number.GetComponentsInChildren<UISprite>(), s => s.transform.localPosition.x));
		Assert.Equal(new[] { "NewDigitalNumber" }, receiver.got);

		// A second InitNumber on the same display must count on and land on the exact new value.
		number.InitNumber(16777217);
		EngineLoop.Run(1.5f);
		Assert.Equal("16,777,217", Shown(number));
	}

	[Fact]
	public void NewDigitalNumberInRandomModeRollsOneDigitUntilItsDelayEnds()
	{
		NewDigitalNumber number = MakeNumber();
		var receiver = Make<Receiver>("Receiver");
		number.obReceiver = receiver.gameObject;
		// In random mode a single sprite rolls until fDelayTime (0.2 s) runs out within the 0.5 s
		// run, and the receiver is then told once.
		number.bRandomNumber = true;
		number.fDelayTime = 0.2f;
		number.InitNumber(7);
		EngineLoop.Run(0.5f);
		Assert.Single(Shown(number));
		Assert.Equal(new[] { "NewDigitalNumber" }, receiver.got);
	}

	[Fact]
	public void NewDigitalNumberKeepsACentredRowCentredWhenItShrinks()
	{
		NewDigitalNumber number = MakeNumber();
		// The row shrinks from five digits to three and must be laid out again: the remaining
		// sprites sit at -10, 10 and 30, still 20 apart.
		number.eNumberType = NewDigitalNumber.NumberType.eCenter;
		number.InitNumber(12345);
		number.InitNumber(123);
		EngineLoop.Frame();
		Assert.Equal(new[] { -10f, 10f, 30f }, System.Array.ConvertAll(number.GetComponentsInChildren<UISprite>(), s => s.transform.localPosition.x));
	}

	[Fact]
	public void NewDigitalNumberCutsLargeValuesIntoKMAndBWithDollarWhenSet()
	{
		NewDigitalNumber number = MakeNumber();
		number.bCutNumber = true;
		// With nCutPos 1, 12345 is cut to 12K, 12345678 to 12M and 12345678901 to 12B, while 9999
		// stays whole with a separator.
		number.nCutPos = 1;
		number.InitNumber(12345);
		EngineLoop.Frame();
		Assert.Equal("12K", Shown(number));
		Assert.Equal("12M", number.CutNumber(12345678));
		Assert.Equal("12B", number.CutNumber(12345678901));
		Assert.Equal("9,999", number.CutNumber(9999));

		// bDollarUse adds a $ sprite in front, and a value below 1 is shown in cents, so 0.25
		// becomes 25C.
		number.bDollarUse = true;
		number.InitNumber(12345);
		EngineLoop.Frame();
		Assert.Equal("$12K", Shown(number));
		number.InitNumber(0.25);
		EngineLoop.Frame();
		Assert.Equal("25C", Shown(number));

		// With cutting off, the full grouped value is shown and it keeps the dollar sign.
		number.bCutNumber = false;
		number.InitNumber(12345);
		EngineLoop.Frame();
		Assert.Equal("$12,345", Shown(number));
	}

	[Fact]
	public void NumberFlowRunsTheLabelUpToTheGoalOverTime()
	{
		var label = Make<UILabel>("Balance");
		label.text = "0";
		// Run attaches a NumberFlow to the label that counts its text from 0 to 1000. At 0.5 s the
		// text lies between 100 and 900; at the end it reads 1,000 and the component has removed
		// itself.
		NumberFlow.Run(label, 1000);
		EngineLoop.Run(0.5f);
		double halfway = double.Parse(label.text.Replace(",", ""));
		Assert.InRange(halfway, 100, 900);
		EngineLoop.Run(1f);
		Assert.Equal("1,000", label.text);
		Assert.Null(label.GetComponent<NumberFlow>());
	}
}

/// <summary>
/// The static event bus and the fixed-step Bezier flight.
/// </summary>
public class EventBusTests : EngineTest
{
	[Fact]
	public void EventManagerDeliversToEveryListenerUntilUnregistered()
	{
		new GameObject("EventManager").AddComponent<EventManager>();
		var got = new List<string>();
		// first logs the type and the first argument, second logs only the argument, so the log
		// shows which listener got which event.
		EventManager.EventDelegate first = (type, pars) => got.Add("first " + type + " " + pars[0]);
		EventManager.EventDelegate second = (type, pars) => got.Add("second " + pars[0]);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, first);
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, second);
		// second is registered twice, yet it must appear only once per invoke.
		EventManager.RegisterListener(EventManager.EVENTTYPE.SlotGameResult, second);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, 500);
		Assert.Equal(new[] { "first SlotGameResult 500", "second 500" }, got);

		// With first removed, the event carrying 7 reaches only second; the one-argument
		// UnregisterListener then removes second, so the event carrying 9 reaches nobody.
		EventManager.UnregisterListener(EventManager.EVENTTYPE.SlotGameResult, first);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, 7);
		EventManager.UnregisterListener(second);
		EventManager.InvokeEvent(EventManager.EVENTTYPE.SlotGameResult, 9);
		Assert.Equal(new[] { "first SlotGameResult 500", "second 500", "second 7" }, got);
	}

	[Fact]
	public void ABezierFlightRunsInFixedStepsAndEndsAtItsPlayTime()
	{
		// mIndex counts the steps taken along the curve. At 0.25 s, half of fPlayTime, it should
		// be near the middle (40 to 60); just past 0.5 s it has reached nPointCreateCnt.
		var flight = Make<BezierCurveCreate2>("Coin");
		flight.mStartPos = new GameObject("Start");
		flight.mEndPos = new GameObject("End");
		flight.mEndPos.transform.localPosition = new Vector3(300, 0, 0);
		flight.fPlayTime = 0.5f;
		flight.mMove = true;
		EngineLoop.Run(0.25f);
		Assert.InRange(flight.mIndex, 40, 60);
		EngineLoop.Run(0.27f);
		Assert.True(flight.mIndex >= flight.nPointCreateCnt);
	}
}

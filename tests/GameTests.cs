// One test a job, through the scene that the example builds, then the rules they rest on.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.Advertisements;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Every test begins from the scene the constructor builds. The assembly attribute above turns off
/// parallel runs because Engine, Screen, Input, Console, Game and Sound are static and shared, so
/// two tests running at once would drive the same scene.
/// </summary>
public class GameTests {
	/// <summary>
	/// Holds everything written to Console since the last start call; printed searches it, so
	/// calling start in the middle of a test resets every count.
	/// </summary>
	StringWriter output;

	public GameTests() {
		start(false);
	}

	/// <summary>
	/// Screen.width and Screen.height are set before Scene.build so the build sees the requested
	/// size, and one Engine.Step follows it. The test flag selects the scene's test mode, which the
	/// intro and key T tests compare against normal mode.
	/// </summary>
	void start(bool test, int width = 1136, int height = 640) {
		Engine.Reset();
		Console.SetOut(output = new StringWriter());
		Screen.width = width;
		Screen.height = height;
		InputManager.lockScreen(0);
		Scene.build(test);
		Engine.Step();
	}

	/// <summary>
	/// Commands go to Scene.command in the order given, so run("click tips", "click redo", "step
	/// 60") sends two clicks before the 60 steps.
	/// </summary>
	static void run(params string[] commands) {
		foreach (var c in commands) Scene.command(c);
	}

	static GameObject find(string name) {
		return Scene.find(name);
	}

	/// <summary>
	/// Counts literal occurrences of text in the captured output; Regex.Escape keeps characters
	/// such as '?' and '.' in the expected addresses from acting as pattern syntax.
	/// </summary>
	int printed(string text) {
		return Regex.Matches(output.ToString(), Regex.Escape(text)).Count;
	}

	/// <summary>
	/// Returns the world position, unlike the layout test, which reads localPosition.
	/// </summary>
	static Vector3 at(string name) {
		return find(name).transform.position;
	}

	/// <summary>
	/// Each row gives a screen size and the expected local y of the playing bar; the rows cover
	/// ratios of about 1.78, 1.33 and 1.5.
	/// </summary>
	[Theory]
	[InlineData(1136, 640, -80)]
	[InlineData(1024, 768, -107)]
	[InlineData(960, 640, -53)]
	public void StartLaysTheButtonBarOutByScreenRatio(int width, int height, float y) {
		start(false, width, height);
		Assert.Equal(y, find("Canvas/playing/bts").transform.localPosition.y);
	}

	[Fact]
	public void IntroPlaysOncePerInstallAndNeverInTestMode() {
		run("call Gui showStart", "step 460");
		Assert.StartsWith("“蠢蠢人生大冒险”", find("info/text").GetComponent<Text>().text);
		Assert.EndsWith("不是冒险的冒险。。。", find("info/text").GetComponent<Text>().text);
		Assert.Equal(1, find("title").transform.localScale.y, 2);
		run("step 100");
		// find throws when the object is missing, so Assert.Throws proves the info panel is gone
		// after the extra 100 steps.
		Assert.Throws<Exception>(() => find("info"));
		run("call Gui showStart");
		Assert.Equal(1, printed("startStr"));
		// start replaces the captured writer, so the zero count below covers only the test-mode
		// run.
		start(true);
		run("call Gui showStart", "step 10");
		Assert.Equal(0, printed("startStr"));
		Assert.Equal("level0", Game.instance.level_obj.name);
	}

	[Fact]
	public void StartButtonsSlideInAndOut() {
		run("call Gui showStartBt", "step 60");
		Assert.Equal(-0.78f, at("startBts").y, 3);
		run("call Gui hideStartBt", "step 30");
		Assert.Equal(-3.475f, at("startBts").y, 3);
	}

	[Fact]
	public void EndPanelSlidesInLockedThenShowsTheInterstitialAndRedoReloadsTheLevel() {
		run("call Gui showStart", "step 1", "call Gui showEndInfo");
		Assert.True(InputManager.isLock);
		Assert.False(find("reStart").activeSelf);
		Assert.Equal(Color.white, find("tips").GetComponent<Image>().color);
		// The interstitial must not be shown when showEndInfo is called, only after the panel has
		// finished sliding in.
		Assert.Equal(0, printed("interstitial shown"));
		run("step 60");
		Assert.Equal(0, at("end").x, 3);
		Assert.Equal(1, printed("interstitial shown"));
		// Keeping the old level object lets NotSame show that redo built a new one, while levelNo
		// stays 0.
		var level = Game.instance.level_obj;
		run("click tips", "click redo", "step 60");
		Assert.Equal(1, printed("the video ad plays"));
		Assert.Equal(1400, at("end").x, 3);
		Assert.NotSame(level, Game.instance.level_obj);
		Assert.Equal(0, Game.levelNo);
	}

	[Fact]
	public void OnLevelOneRestartIsOfferedAndADimmedHintShowsNoVideo() {
		// With no ad ready, the hint on level one is drawn at alpha 0.3, and clicking it hides the
		// tips without playing a video.
		Advertisement.ready = false;
		run("call Gui showStart", "step 1", "click next", "call Gui showEndInfo", "step 60");
		Assert.True(find("reStart").activeSelf);
		Assert.Equal(0.3f, find("tips").GetComponent<Image>().color.a, 3);
		run("click tips");
		Assert.Equal(0, printed("the video ad plays"));
		Assert.False(find("tips").activeSelf);
	}

	[Fact]
	public void SharePanelMovesUpAndBackAndHideAloneMovesNothing() {
		// The first hideShare and the one after showShare are both expected to leave the panel at
		// y -1.1.
		run("call Gui hideShare", "step 30");
		Assert.Equal(-1.1f, at("shareItems").y, 3);
		run("call Gui showShare", "step 30");
		Assert.Equal(0, at("shareItems").y, 3);
		run("call Gui hideShare", "step 30");
		Assert.Equal(-1.1f, at("shareItems").y, 3);
	}

	[Theory]
	[InlineData("zh_CN.UTF-8", "share sheet: type 0, text \"#蠢蠢纸片大冒险")]
	[InlineData("en_US.UTF-8", "share sheet: type 1, text \"Help!The game is hang Dad,Who can help me:https://itunes.apple.com/cn/app/id")]
	public void ShareButtonSendsTypeAndTextByLanguage(string language, string expected) {
		// The example runs in its own process so that LANG can differ per row. Closing standard
		// input ends the command stream, so ReadToEnd returns once the program exits. Contains
		// only checks a prefix of the share text.
		var info = new ProcessStartInfo("dotnet", "example.dll") { RedirectStandardInput = true, RedirectStandardOutput = true, WorkingDirectory = AppContext.BaseDirectory };
		info.Environment["LANG"] = language;
		using var program = Process.Start(info);
		program.StandardInput.WriteLine("click share");
		program.StandardInput.Close();
		Assert.Contains(expected, program.StandardOutput.ReadToEnd());
	}

	[Fact]
	public void RateAndAppPageOpenTheirAddresses() {
		run("click rate");
		Assert.Equal(1, printed("OpenURL https://play.google.com/store/apps/details?id=com.example.game"));
		run("call Gui toAppPage");
		Assert.Equal(1, printed("OpenURL https://itunes.apple.com/cn/app/idAPP_STORE_ID?ls=1&mt=8"));
	}

	[Fact]
	public void GameCenterButtonShowsTheLeaderboard() {
		run("click gameCenter");
		Assert.Equal(1, printed("the leaderboard is shown"));
		Assert.True(InputManager.isLock);
	}

	[Fact]
	public void TouchesClickOnlyOnLevelsZeroThreeAndFourAndOncePerTouch() {
		run("call Gui showStart", "step 1");
		Game.levelNo = 2;
		run("tap tipBc");
		Assert.Equal(0, printed("press UI"));
		Game.levelNo = 0;
		run("tap tipBc", "step 60");
		Assert.Equal(1, printed("press UI bt=tipBc"));
		Game.instance.loadLevel(3);
		// A single touch held over five engine steps must still produce exactly one press.
		Input.touches = new[] { new Touch { position = Scene.screenPoint(find("bt_l3")) } };
		Engine.Step(5);
		Assert.Equal(1, printed("press UI bt=bt_l3"));
	}

	[Fact]
	public void LockedScreenIgnoresClicksForItsStepsOfTwoHundredthsOfASecond() {
		// With steps of 0.02 s, 50 steps still fall within the one-second lock and the click is
		// ignored. The 51st step lets the next click through.
		InputManager.lockScreen(1);
		run("step 50", "click url");
		Assert.Equal(0, printed("OpenURL"));
		run("step 1", "click url");
		Assert.Equal(1, printed("OpenURL https://example.com/pic"));
	}

	[Fact]
	public void TestKeyTDoesEachLevelsActionInTestModeOnly() {
		run("call Gui showStart", "step 1", "key T");
		Assert.Equal(0, Game.instance.level_obj.transform.eulerAngles.z);
		start(true);
		run("call Gui showStart", "step 1", "key T", "step 160");
		Assert.Equal(180, Game.instance.level_obj.transform.eulerAngles.z);
		run("call Gui showStart", "step 1", "key T", "step 60");
		Assert.Equal(0, Game.instance.level_obj.transform.eulerAngles.z);
		Game.instance.loadLevel(2);
		run("key T", "step 60");
		Assert.Equal(3, at("m0").y, 3);
		Game.instance.loadLevel(1);
		run("key T", "step 60");
		Assert.Equal(1, find("ball").GetComponent<Rigidbody2D>().gravityScale);
		Game.instance.loadLevel(1);
		run("key T", "step 60");
		Assert.Equal(-3, at("m0").y, 3);
	}

	[Fact]
	public void LevelButtonsDoTheirPartAndTheOneShotsOnlyOnce() {
		run("call Gui showStart", "step 1", "tap tipBc", "step 60");
		Assert.Null(GameObject.Find("tipBc"));
		run("click url");
		Assert.Equal(1, printed("OpenURL https://example.com/pic"));
		Game.instance.showWin();
		run("click next");
		Assert.False(find("win").activeSelf);
		Assert.Equal(Game.States.playing, Game.state);
		Game.instance.loadLevel(2);
		run("tap bt_l3");
		Assert.Equal(1, find("ball").GetComponent<Rigidbody2D>().gravityScale);
		// The tapped button is now named bt_l3_, so a second tap on bt_l3 cannot fire it again.
		Assert.Equal("bt_l3_", find("bt_l3_").name);
		Game.instance.loadLevel(1);
		run("tap bt_l4", "step 60", "tap bt_l4_", "step 60");
		Assert.Equal(-3, at("m0").y, 3);
		Game.instance.showSaid(find("lau3").transform, false);
		run("click reStart", "step 60");
		Assert.False(find("lau3").activeSelf);
	}

	[Fact]
	public void M0ButtonPlaysTheLevelZeroScene() {
		run("call Gui showStart", "step 1", "tap m0_bt");
		Assert.False(find("m0_bt").GetComponent<BoxCollider>().enabled);
		Assert.True(find("lau4").activeSelf);
		run("step 420");
		Assert.True(find("lau5").activeSelf);
		Assert.Equal(8.6f, at("car").x, 3);
		run("step 350");
		Assert.True(find("lau6").activeSelf);
		Assert.True(find("lau7").activeSelf);
		Assert.False(find("car").activeSelf);
		run("step 100");
		Assert.Equal(0.7f, find("coin").transform.localScale.x, 2);
		Assert.Equal(1, find("coin").GetComponent<Rigidbody2D>().gravityScale);
		Assert.True(find("car").GetComponent<SpriteRenderer>().flipX);
		Assert.True(InputManager.isLock);
	}

	[Fact]
	public void OnScreenButtonsWalkJumpAndRelease() {
		run("call Gui showStart", "step 1", "down 0", "step 10");
		Assert.Equal(-3.5f, at("player").x, 3);
		Assert.True(find("player").GetComponent<SpriteRenderer>().flipX);
		Assert.Equal("walk", find("player").GetComponent<Animator>().state);
		run("exit 0", "down 2", "step 1", "up 2");
		var player = Game.instance.player;
		Assert.True(player.isJumping);
		Assert.Equal(5, player.GetComponent<Rigidbody2D>().velocity.y);
		Assert.Equal("jump", player.GetComponent<Animator>().state);
		run("hit player ground", "enter 1", "step 10", "up 1");
		Assert.False(player.isJumping);
		Assert.Equal(-3f, at("player").x, 3);
		Assert.Equal("init", player.GetComponent<Animator>().state);
	}

	[Fact]
	public void OnLevelOneHoldingRightGrowsDisL1AndAJumpLeavesTheParent() {
		run("call Gui showStart", "step 1", "click next", "down 1", "step 10");
		var player = Game.instance.player;
		Assert.Equal(0.8f, player.dis_l1, 3);
		run("up 1");
		Assert.Equal(0, player.dis_l1);
		player.transform.parent = find("ground").transform;
		player.canJump = false;
		run("down 2", "step 1", "up 2");
		Assert.Null(player.transform.parent);
		Assert.True(player.isJumping);
	}

	[Fact]
	public void LevelZeroPropTakesTheCoinButNothingOnceTheLevelHasEnded() {
		run("call Gui showStart", "step 1");
		Game.state = Game.States.end;
		run("hit prop coin", "step 200");
		Assert.Equal(4, at("prop").x, 3);
		Game.state = Game.States.playing;
		run("hit prop coin", "step 101");
		Assert.False(find("prop").activeSelf);
		Assert.Equal(14, at("prop").x, 3);
		Assert.True(find("lau8").activeSelf);
		Assert.Equal(-180, find("m0_bt").transform.eulerAngles.z);
		run("step 200");
		Assert.False(find("m0_bt").activeSelf);
		Assert.True(find("m1").activeSelf);
	}

	[Theory]
	[InlineData(5, true)]
	[InlineData(6, false)]
	public void LevelThreeBallMeetsM0LeftOrRightOfFivePointSix(float x, bool left) {
		run("call Gui showStart", "step 1");
		Game.instance.loadLevel(3);
		Game.instance.player.transform.position = new Vector3(x, 0);
		run("trigger ball m0", "step 20");
		Assert.Equal(left ? 3 : 0, at("m0_").y, 3);
		run("step 60");
		Assert.Equal(left, find("lau3").activeSelf);
		run("trigger ball m0_", "step 60");
		Assert.Equal(left ? 5 : 15, at("m0_").x, 3);
		Assert.Equal(left ? Game.States.playing : Game.States.end, Game.state);
	}

	[Fact]
	public void LevelFivePropSinksG3Once() {
		run("call Gui showStart", "step 1");
		Game.instance.loadLevel(5);
		run("trigger prop g3", "step 60", "trigger prop g3_", "step 60");
		Assert.Equal(-3, at("g3_").y, 3);
		Assert.False(find("pig").GetComponent<SpriteRenderer>().enabled);
		Assert.False(find("p3").activeSelf);
		Assert.True(find("lau1").activeSelf);
	}

	[Fact]
	public void SoundAtLeavesAPlayingClipAloneWithoutRestartAndTheBackgroundLoopsAfterItsDelay() {
		var sound = Sound.instance;
		sound.soundAt(1);
		sound.soundAt(2, 0.5f, 0, false);
		Assert.Same(sound.sounds[1], sound.auSources[0].clip);
		sound.soundAt(2);
		Assert.Same(sound.sounds[2], sound.auSources[0].clip);
		sound.sound_bc(5, 1);
		run("step 49");
		Assert.False(sound.auSources[3].isPlaying);
		run("step 200");
		Assert.Same(sound.sounds[5], sound.auSources[3].clip);
		Assert.True(sound.auSources[3].isPlaying);
		sound.stopSound_bc();
		Assert.False(sound.auSources[3].isPlaying);
	}

	[Fact]
	public void InterstitialIsShownWhenLoadedAndTheNextIsLoaded() {
		Game.instance.showAd();
		Game.instance.showAd();
		Assert.Equal(2, printed("interstitial shown"));
		Assert.Equal(3, printed("interstitial loaded"));
	}
}

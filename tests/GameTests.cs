/*
 * Xunit tests that play the game through its text command interpreter and check the results. Each
 * test calls Open to reset the shared static state (PlayerPrefs, selected car, score, recorded
 * Android calls) and load a scene. It then feeds commands such as wait, click, touch and tilt to
 * Program.Run and asserts on scene objects, saved prefs and recorded calls. All tests share one
 * set of statics and one loaded level, so Open must come first in each test, and time moves only
 * through wait commands.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// One world: the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each test plays a job as a user does: the example's scenes, driven by the example's input commands.
public class GameTests {
	/// <summary>
	/// Runs once, before any test or helper of this class is used, so every scene name passed to
	/// Open or LoadLevel is registered.
	/// </summary>
	static GameTests() { Scenes.Register(); }

	// A fresh start of the program at a scene, with cleared PlayerPrefs and the given gold.
	static void Open(string level, int gold = 0) {
		// Deleting all prefs before setting gold stops values saved by an earlier test, such as
		// language, owned cars or best distance, from leaking into this one.
		PlayerPrefs.DeleteAll();
		PlayerPrefs.SetInt("gold", gold);
		// These selected-car statics are reset by hand because they are not cleared by a scene
		// load.
		SystemManager._selectedCar = 0;
		SystemManager.selectedCar = null;
		GameManager.point = 0;
		// Emptied so that each test sees only the calls made after its own Open.
		AndroidJavaObject.calls.Clear();
		// Releases any held touch and levels the tilt, so input left by a previous test does not
		// drive the new scene.
		Run("release", "tilt 0");
		Application.LoadLevel(level);
		// One frame lets the loaded scene's objects start before the test's first command.
		Host.Frame();
	}

	/// <summary>
	/// Feeds each command line to Program.Run, in the order given.
	/// </summary>
	static void Run(params string[] lines) { foreach (string line in lines) Program.Run(line); }

	static void Until(Func<bool> done, float seconds) {
		// Polls in 0.1 second steps, at most seconds*10 of them, and stops as soon as done is
		// true; for example, 10 seconds allows up to 100 waits. Running out of time is not a
		// failure here; the asserts after it fail instead.
		for (int i = 0; i < seconds * 10 && !done(); i++) Run("wait 0.1");
	}

	static GameObject Find(string name) { return GameObject.Find(name); }
	/// <summary>
	/// Hidden means the renderer is disabled, not that the object was removed, so Find still
	/// returns it.
	/// </summary>
	static bool Shown(string name) { return Find(name).renderer.enabled; }
	static string Text(string name) { return Find(name).GetComponent<TextMesh>().text; }
	static string Texture(string name) { return Find(name).renderer.material.mainTexture.name; }
	static GarageCamera Garage { get { return Find("camera").GetComponent<GarageCamera>(); } }
	static Transform MainCar { get { return Find("MainCar").transform; } }
	/// <summary>
	/// The Where and Select run again each time the sequence is enumerated, so every Assert sees
	/// the cars alive at that moment.
	/// </summary>
	static IEnumerable<Transform> AICars() { return Host.Live().Where(o => o.tag == "AI").Select(o => o.transform); }

	[Fact]
	public void LogoFadesInHoldsFadesOutThenOpensLanguage() {
		Open("Logo");
		// The checks fall at about 1 s (alpha near 0.5), 3.9 s (near 1), 4.5 s (near 0.5 again)
		// and 5.2 s, by which time Language is loaded.
		Run("wait 1");
		Assert.InRange(Find("logo").renderer.material.color.a, 0.45f, 0.55f);
		Run("wait 2.9");
		Assert.InRange(Find("logo").renderer.material.color.a, 0.98f, 1f);
		Run("wait 0.6");
		Assert.InRange(Find("logo").renderer.material.color.a, 0.4f, 0.6f);
		Run("wait 0.7");
		Assert.Equal("Language", Application.loadedLevelName);
	}

	[Fact]
	public void LanguageChoiceIsStoredAndEnglishShowsEnglishTextures() {
		Open("Language");
		// Choosing tr goes straight to CarSelect with the base texture names; choosing eng then
		// stores "en" and switches the textures to their _en names.
		Run("click tr", "wait 0.1");
		Assert.Equal("CarSelect", Application.loadedLevelName);
		Assert.Equal("use", Texture("use"));
		Application.LoadLevel("Language");
		Run("wait 0.1", "click eng", "wait 0.1");
		Assert.Equal("en", PlayerPrefs.GetString("language"));
		Assert.Equal("use_en", Texture("use"));
		Assert.Equal("buy_en", Texture("buy"));
		Run("click use", "wait 0.1");
		Assert.Equal("GUIAraba_en", Texture("GUIAraba"));
	}

	[Fact]
	public void BrowsingWrapsAndIgnoresPressesWhileACarLeaves() {
		Open("CarSelect");
		Run("wait 3", "enter left");
		Assert.Equal(Color.red, Find("left").renderer.material.color);
		Run("exit left");
		Assert.Equal(Color.white, Find("left").renderer.material.color);
		// The second left press comes while car0 is still leaving. The index ends at 2 after one
		// step left from 0, so the list wraps and the second press is ignored.
		Run("click left", "wait 0.5", "click left");
		Assert.NotNull(Find("car0(Clone)"));
		Run("wait 3");
		Assert.Equal(2, Garage.i);
		Assert.Null(Find("car0(Clone)"));
		Assert.InRange(Find("car2(Clone)").transform.position.z, 0f, 10f);
		Run("click right", "wait 3");
		Assert.Equal(0, Garage.i);
		Assert.NotNull(Find("car0(Clone)"));
	}

	[Fact]
	public void ChangeCyclesTheViewsAndHidesTheShopAwayFromTheFirst() {
		Open("CarSelect");
		Run("click change", "wait 3");
		Assert.Equal(1, Garage.n);
		Assert.True((Find("camera").transform.position - Find("view1").transform.position).magnitude < 1);
		Assert.False(Shown("use") || Shown("left") || Shown("right") || Shown("goldText") || Shown("TextHightScore"));
		// Three more changes bring n from 1 back to 0, so the views cycle through four positions,
		// and the shop controls show again only on the first.
		Run("click change", "click change", "click change", "wait 0.1");
		Assert.Equal(0, Garage.n);
		Assert.True(Shown("use") && Shown("left") && Shown("right") && Shown("goldText") && Shown("TextHightScore"));
	}

	[Fact]
	public void BuyingWithEnoughGoldPaysSavesAndOwnsTheCar() {
		// Car 1 costs 200, so 250 gold leaves 50 after the buy.
		Open("CarSelect", 250);
		Run("click right", "wait 3");
		Assert.Equal("-200", Text("Sell"));
		Assert.True(Shown("buy") && Shown("LockChain") && !Shown("use"));
		Run("click buy", "wait 0.1");
		Assert.Equal("50", Text("goldText"));
		Assert.True(Shown("use") && !Shown("buy") && !Shown("LockChain"));
		// What a new start of the program reads back.
		SystemManager.Cars = new bool[256];
		// Clearing the in-memory ownership array and reloading the scene shows that the purchase
		// and the gold were read back from saved data.
		Application.LoadLevel("CarSelect");
		Run("wait 0.1");
		Assert.True(SystemManager.Cars[1]);
		Assert.Equal("50", Text("goldText"));
	}

	[Fact]
	public void BuyingWithoutEnoughGoldLogsAndChangesNothing() {
		StringWriter log = new StringWriter();
		// Console output is captured to read the message logged when a buy fails.
		Console.SetOut(log);
		Open("CarSelect", 150);
		Run("click right", "wait 3", "click buy", "wait 0.1");
		Assert.Contains("PARA YOK", log.ToString());
		Assert.Equal("150", Text("goldText"));
		Assert.False(SystemManager.Cars[1]);
		Assert.True(Shown("buy") && !Shown("use"));
	}

	[Fact]
	public void UseDrivesTheShownOwnedCar() {
		Open("CarSelect", 200);
		// Use on the unowned car 1 stays in CarSelect. After buying it with exactly 200 gold, use
		// loads Main with car1 as the model under MainCar.
		Run("click right", "wait 3", "click use", "wait 0.1");
		Assert.Equal("CarSelect", Application.loadedLevelName);
		Run("click buy", "wait 0.1", "click use", "wait 0.1");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal("car1(Clone)", MainCar.GetChild(0).name);
		Assert.Equal(24f, GameManager.CarController.maxSpeed);
	}

	// Adds the number of the one clip playing, when it is not the last one heard.
	static void Hear(List<int> heard) {
		List<AudioSource> clips = GameManager.MainManager.clips;
		List<AudioSource> on = clips.Where(c => c.volume == 1).ToList();
		// A clip counts as playing only when its volume is exactly 1 and it is the only one;
		// numbers are 1-based indexes. Repeats of the last entry are skipped, so the list records
		// changes of clip.
		if (on.Count == 1 && (heard.Count == 0 || heard.Last() != clips.IndexOf(on[0]) + 1)) heard.Add(clips.IndexOf(on[0]) + 1);
	}

	[Fact]
	public void GasRisesThroughTheGearsAndShiftsChangeTheClip() {
		Open("Main");
		// At the edge of the road no lane's car is in the way.
		Run("tilt 1", "wait 1", "touch 1000 300");
		List<int> heard = new List<int>();
		// 400 steps of 0.1 s give 40 seconds of gas, enough to hear all five gears; the speed ends
		// between 19.5 and 20.
		for (int i = 0; i < 400; i++) {
			Run("wait 0.1");
			Hear(heard);
		}
		Assert.Equal(new[] { 1, 2, 3, 4, 5 }, heard);
		Assert.InRange(GameManager.CarController.speed, 19.5f, 20f);
		Assert.Matches(@"^\d+ M +15\d KM/S$", Host.labels.Single());
	}

	[Fact]
	public void ADownshiftRightAfterAnUpshiftHolds() {
		Open("Main");
		Run("tilt 1", "wait 1", "touch 1000 300");
		// Gives up to 10 s to pass speed 8, where the shift to gear 3 begins.
		Until(() => GameManager.CarController.speed > 8, 10);
		// Gas adds nothing until the shift to 3 is done.
		float held = GameManager.CarController.speed;
		while (GameManager.CarController.speed == held) Run("wait 0.02");
		// Braking a tenth of a second drops below 7.3, back to 2; gas then shifts to 3 again at 8.
		List<int> heard = new List<int>();
		// Applies one press, then steps the given number of 0.02 s frames, recording clip changes
		// after each; 6 frames is about 0.12 s of braking.
		Action<string, int> hold = (press, frames) => {
			Run(press);
			for (int i = 0; i < frames; i++) {
				Run("wait 0.02");
				Hear(heard);
			}
		};
		hold("touch 100 300", 6);
		hold("touch 1000 300", 60);
		Assert.Equal(new[] { 2, 3, 2 }, heard);
	}

	[Fact]
	public void BrakeStopsAtFourTiltStaysOnTheRoadAndBackOpensTheGarage() {
		Open("Main");
		Run("tilt -1", "wait 1");
		// Full tilt holds the car at exactly -6.9 or 6.9 on x.
		Assert.Equal(-6.9f, MainCar.position.x);
		Run("tilt 1", "wait 1");
		Assert.Equal(6.9f, MainCar.position.x);
		Run("touch 1000 300", "wait 4");
		Assert.True(GameManager.CarController.speed > 10);
		Run("touch 100 300", "wait 4");
		// Four seconds of braking leaves the speed at exactly 4 and no lower.
		Assert.Equal(4f, GameManager.CarController.speed);
		Run("tap 10 10", "wait 0.1");
		Assert.Equal("CarSelect", Application.loadedLevelName);
	}

	[Fact]
	public void TrafficComesAheadInLanesScoresOncePassedAndIsRemovedBehind() {
		Open("Main");
		Run("tilt 1", "wait 1", "touch 1000 300");
		// Gives up to 60 s for the first passed car; one pass scores exactly 100.
		Until(() => GameManager.point > 0, 60);
		Assert.Equal(100, GameManager.point);
		Assert.True(Host.Live().Count(o => o.name == "Road(Clone)" && o.transform.position.z > MainCar.position.z + 100) >= 2);
		Assert.DoesNotContain(Host.Live(), o => o.name == "Road(Clone)" && o.transform.position.z < MainCar.position.z - 120);
		Run("wait 10");
		Assert.Contains(AICars(), t => t.position.z > MainCar.position.z + 50);
		// Traffic uses only the lanes at x -4, 0 and 4, and no AI car is left more than 6 behind
		// the player.
		Assert.All(AICars(), t => Assert.Contains(t.position.x, new[] { -4f, 0f, 4f }));
		Assert.All(AICars(), t => Assert.True(t.position.z > MainCar.position.z - 6));
	}

	[Fact]
	public void AnAICarCatchingUpWithAnotherSlowsToJustUnderIt() {
		Open("Main");
		Run("wait 0.1");
		GameObject prefab = Find("GameManager").GetComponent<RoadManager>().aiCar;
		// Two AI cars in lane -4, five units apart; after 0.1 s the rear one must run between 0.2
		// and 0.1 slower than the front one.
		CarAI ahead = ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(-4, 0, 60), prefab.transform.rotation)).GetComponent<CarAI>();
		CarAI behind = ((GameObject)UnityEngine.Object.Instantiate(prefab, new Vector3(-4, 0, 55), prefab.transform.rotation)).GetComponent<CarAI>();
		Run("wait 0.1");
		Assert.InRange(behind.speedZ, ahead.speedZ - 0.2f, ahead.speedZ - 0.1f);
	}

	static void Crash() {
		Run("touch 1000 300");
		// Holds the gas until the state is CRASHED, waiting at most 90 s, then one more 0.1 s step
		// lets the result screen appear.
		Until(() => GameManager.CarState == CarState.CRASHED, 90);
		Run("wait 0.1");
	}

	[Fact]
	public void CrashStopsTheCarPaysGoldAndShowsTheResult() {
		Open("Main", 30);
		Crash();
		Assert.Equal(CarState.CRASHED, GameManager.CarState);
		Transform model = Find("car0(Clone)").transform;
		float z = model.position.z;
		// Gold pays 20 for each whole 100 metres: z = 345.7 gives 345 metres, 3 hundreds and 60
		// gold added to the starting 30.
		int metres = (int)z;
		Run("wait 1");
		// The crashed car does not move during the following second.
		Assert.Equal(z, model.position.z);
		Assert.Equal(30 + metres / 100 * 20, PlayerPrefs.GetInt("gold"));
		Assert.Equal((metres / 100 * 20).ToString(), Text("GUIEkGold"));
		Assert.Matches(@"^\d+ M$", Text("GUIEkMesafe"));
		Assert.True(Shown("GUIEkGold") && Shown("GUIEkMesafe") && Shown("GUIAraba"));
		Assert.True(Find("YenidenBasla").collider.enabled && Find("MenuyeDon").collider.enabled);
		Assert.Equal("java admob.admob.showBanner()", AndroidJavaObject.calls.Last());
		Assert.Null(Find("GasBrake"));
		Assert.Null(Find("SystemManager"));
	}

	[Fact]
	public void ResultButtonsRestartTheRunOrOpenTheGarage() {
		Open("Main");
		Crash();
		Run("click YenidenBasla", "wait 0.1");
		Assert.Equal("Main", Application.loadedLevelName);
		Assert.Equal(CarState.GOING, GameManager.CarState);
		// The result buttons' colliders are off again once the restarted run is going.
		Assert.False(Find("YenidenBasla").collider.enabled);
		Crash();
		Run("click MenuyeDon", "wait 0.1");
		Assert.Equal("CarSelect", Application.loadedLevelName);
	}

	[Fact]
	public void AdButtonsReachTheAdLayer() {
		Open("Main");
		Run("wait 0.1", "click showBanner", "click hideBanner", "click showMargin", "click showMarginAndThenAlign", "click showRules", "click loadInterstitial");
		// Each click adds its calls in order; the first two recorded entries are not checked.
		Assert.Equal(new[] {
			"java admob.admob.showBanner()", "java admob.admob.hideBanner()", "java admob.admob.setMargins(0.3, 0.3)",
			"java admob.admob.setMargins(0.1, 0)", "java admob.admob.setRules([0], 1)", "java admob.admob.setRules([1, 2], 2)",
			"java admob.admob.showInterstitial()" }, AndroidJavaObject.calls.Skip(2));
		Assert.Equal("384 216", Find("showBanner").guiText.text);
	}

	[Fact]
	public void TheBestDistanceOnlyRises() {
		Open("CarSelect");
		SystemManager.lastDistance = 500;
		// Saving 500 and then 300 still shows 500, so a lower distance never replaces the best.
		SystemManager.Save();
		SystemManager.lastDistance = 300;
		SystemManager.Save();
		Run("wait 0.1");
		Assert.Equal("500 M", Text("TextHightScore"));
	}
}

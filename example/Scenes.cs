// The host's part: what each scene holds, as Unity's scene files would, with just the objects the
// scripts find by name or are given. Art is a blank placeholder texture with a name.
using UnityEngine;

/// <summary>
/// Each scene builder runs inside Host's level load while loading is set, so AddComponent holds
/// back Awake until the whole scene has been built.
/// </summary>
public static class Scenes {
	/// <summary>
	/// Cars, the AI car and the road are built once as assets, outside every scene, so level loads
	/// never destroy them and scenes hand them out by reference.
	/// </summary>
	static GameObject[] cars;
	static GameObject ai, road;

	public static void Register() {
		Host.scenes["Logo"] = Logo;
		Host.scenes["Language"] = Language;
		Host.scenes["CarSelect"] = CarSelect;
		Host.scenes["Main"] = MainScene;
		// The scene table is filled on every call, but the assets only on the first, so a second
		// Register reuses the same objects.
		if (cars != null) return;
		// Arguments go to maximumSpeed, breaking, carShunt and money in that order, each growing
		// with the index: car1 gets 24, 8, 1.2 and 200.
		cars = new[] { Car("car0", 20, 7, 1, 0), Car("car1", 24, 8, 1.2f, 200), Car("car2", 28, 9, 1.4f, 400) };
		ai = new GameObject("AICar") { tag = "AI" };
		ai.AddComponent<CarAI>();
		Box(ai, 2);
		// The trigger box is 7 wide against the solid box's 2, so a 2-wide car overlaps it while
		// its centre is less than 3.5 + 1 = 4.5 to either side.
		Box(ai, 7).isTrigger = true;
		// Taken out of the live objects: it is not found, gets no messages and only its
		// Instantiate copies take part in a scene.
		Host.Asset(ai);
		road = Host.Asset(new GameObject("Road"));
		road.AddComponent<Renderer>();
	}

	/// <summary>
	/// Gives a car its stats, a 2-wide solid box, a Rigidbody so that Physics reports its overlaps,
	/// a renderer and four wheels.
	/// </summary>
	static GameObject Car(string name, float maximumSpeed, float breaking, float carShunt, int money) {
		GameObject o = new GameObject(name);
		Car car = o.AddComponent<Car>();
		car.maximumSpeed = maximumSpeed;
		car.breaking = breaking;
		car.carShunt = carShunt;
		car.money = money;
		Box(o, 2);
		o.AddComponent<Rigidbody>();
		o.AddComponent<Renderer>();
		// i % 2 * 2 - 1 gives x of -1, 1, -1, 1 and i / 2 * 3 - 1.5 gives z of -1.5, -1.5, 1.5,
		// 1.5; the parent setter keeps the world position, so each wheel stays where At placed it.
		for (int i = 0; i < 4; i++) At("wheel" + i, i % 2 * 2 - 1, 0.5f, i / 2 * 3 - 1.5f).transform.parent = o.transform;
		// Asset is called after the wheels are attached, so its Tree walk removes them from the
		// scene as well.
		return Host.Asset(o);
	}

	static BoxCollider Box(GameObject o, float width) {
		BoxCollider box = o.AddComponent<BoxCollider>();
		box.center = new Vector3(0, 1, 0);
		// With center (0, 1, 0) and this size, the box spans y from 0 to 2 and z from -2 to 2
		// about the object's position.
		box.size = new Vector3(width, 2, 4);
		return box;
	}

	static GameObject At(string name, float x, float y, float z) {
		GameObject o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		return o;
	}

	static GameObject Shown(string name) {
		GameObject o = new GameObject(name);
		// The placeholder texture carries the object's name, which is what show and Describe
		// print.
		o.AddComponent<Renderer>().material.mainTexture = Texture(name);
		return o;
	}

	static GameObject Clickable(string name) {
		GameObject o = Shown(name);
		// The collider is what lets Program's click, enter and exit commands reach the object.
		o.AddComponent<BoxCollider>();
		return o;
	}

	static TextMesh Text(string name) { return Shown(name).AddComponent<TextMesh>(); }

	static Texture2D Texture(string name) { return new Texture2D(1, 1) { name = name }; }

	static Button Button(string name, GameObject camera) {
		Button button = Clickable(name).AddComponent<Button>();
		button.Camera = camera;
		// The second texture is named with an "_en" suffix, e.g. "buy_en" for the buy button.
		button.eng = Texture(name + "_en");
		return button;
	}

	static void Logo() {
		Shown("logo").AddComponent<DorronoLogo>().levelName = "Language";
	}

	static void Language() {
		Clickable("eng").AddComponent<LanguageButton>();
		Clickable("tr").AddComponent<LanguageButton>();
	}

	static void CarSelect() {
		// Both menu scenes make a new SystemManager, so its Awake reloads gold, owned cars and
		// language from PlayerPrefs on each load.
		new GameObject("SystemManager").AddComponent<SystemManager>();
		GameObject camera = At("camera", 20, 5, 10);
		GarageCamera garage = camera.AddComponent<GarageCamera>();
		garage.Cameras = new[] { At("view0", 20, 5, 10), At("view1", 12, 3, 22), At("view2", 0, 4, 10), At("view3", 6, 14, 10) };
		garage.centerLook = At("centerLook", 5.5f, 0, 10);
		// Only left and right go into buttons; change is made with the same camera but handed to
		// the garage nowhere.
		garage.buttons = new[] { Button("left", camera).gameObject, Button("right", camera).gameObject };
		Button("change", camera);
		garage.LockChain = Shown("LockChain");
		garage.Cars = cars;
		garage.Use = Button("use", camera).gameObject;
		garage.Buy = Button("buy", camera).gameObject;
		garage.Sell = Text("Sell").gameObject;
		garage.TextHightScore = Text("TextHightScore").gameObject;
		garage.goldText = Text("goldText").gameObject;
		garage.goldIcon = Shown("goldIcon");
	}

	static void MainScene() {
		new GameObject("SystemManager").AddComponent<SystemManager>();
		GameObject o = new GameObject("GameManager");
		RoadManager roads = o.AddComponent<RoadManager>();
		roads.road = road;
		roads.aiCar = ai;
		GameManager manager = o.AddComponent<GameManager>();
		manager.texture2D = Texture("back");
		// This scene always hands GameManager car0 as its model.
		manager.selectedCarModel = cars[0];
		manager.mainCamera = At("camera", 0, 9, -1);
		// All five AudioSources sit on the GameManager object itself.
		for (int i = 0; i < 5; i++) manager.clips.Add(o.AddComponent<AudioSource>());
		GasBrakeManager pedals = new GameObject("GasBrake").AddComponent<GasBrakeManager>();
		pedals.gasTransform = Shown("gas").transform;
		pedals.brakeTransform = Shown("brake").transform;
		// The chained assignment puts both pedals under GasBrake; they were made at the origin, so
		// their positions stay there.
		pedals.gasTransform.parent = pedals.brakeTransform.parent = pedals.transform;
		// These start hidden: the two texts and GUIAraba with the renderer off, the two buttons
		// after them with the collider off, so Program ignores clicks on them until it is enabled
		// again.
		Text("GUIEkMesafe").GetComponent<Renderer>().enabled = false;
		Text("GUIEkGold").GetComponent<Renderer>().enabled = false;
		Button("GUIAraba", null).GetComponent<Renderer>().enabled = false;
		Button("YenidenBasla", null).GetComponent<Collider>().enabled = false;
		Button("MenuyeDon", null).GetComponent<Collider>().enabled = false;
		new GameObject("AdmobVNTISObject").AddComponent<AdmobVNTIS>();
		new GameObject("AdmobVNTISInterstitialObject").AddComponent<AdmobVNTIS_Interstitial>();
		// showBanner alone also gets a GUIText.
		Clickable("showBanner").AddComponent<clickToShowBanner>().gameObject.AddComponent<GUIText>();
		Clickable("hideBanner").AddComponent<clickToHideBanner>();
		Clickable("showMargin").AddComponent<clickToShowMargin>();
		Clickable("showMarginAndThenAlign").AddComponent<clickToShowMarginAndThenAlign>();
		Clickable("showRules").AddComponent<clickToShowRules>();
		Clickable("loadInterstitial").AddComponent<clicktoloadinterstitial>();
	}
}

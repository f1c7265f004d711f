// The host's part (what the Unity scene and player hand the scripts): builds the scene's named objects as blank
// placeholders, runs the engine's first step, then feeds the host's input from typed commands.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.EventSystems;

public static class Scene {
	public static void Main(string[] args) {
		// The first argument holding an x sets the screen size: "800x600" gives width 800 and
		// height 600. A part that is not a number makes int.Parse throw before anything is built.
		var size = args.FirstOrDefault(a => a.Contains('x'));
		if (size != null) {
			Screen.width = int.Parse(size.Split('x')[0]);
			Screen.height = int.Parse(size.Split('x')[1]);
		}
		build(args.Contains("test"));
		// The first step runs Start on each active script, so they have set themselves up before
		// the first command is read.
		Engine.Step();
		string line;
		// A command that throws is reported with its line, and reading goes on until the input
		// ends.
		while ((line = Console.ReadLine()) != null) {
			try {
				command(line);
			} catch (Exception e) {
				Console.WriteLine("command failed: " + line + ": " + e.Message);
			}
		}
	}

	/// <summary>
	/// x and y are set after the parent, so they are relative to it. Hiding an object with active
	/// false also hides its children.
	/// </summary>
	static GameObject add(Transform parent, string name, float x = 0, float y = 0, bool active = true, int layer = 0) {
		var go = new GameObject(name) { layer = layer };
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y);
		go.SetActive(active);
		return go;
	}

	// A speech bubble: hidden, with its text.
	static void said(Transform level, string name) {
		// Game.getSaidTime counts the text's characters, so "bubble lau4", 11 characters, stays up
		// 1.1 s when shown with hide.
		add(level, name, 0, 3, false).AddComponent<Text>().text = "bubble " + name;
	}

	// A button on the "touch" layer that InputManager's raycast finds.
	static void touch(Transform level, string name, float x, float y) {
		// That layer is 8 here, and the default 1 by 1 box holds any point within half a unit of
		// (x, y).
		add(level, name, x, y, true, LayerMask.NameToLayer("touch")).AddComponent<BoxCollider>();
	}

	public static void build(bool test) {
		add(null, "Main Camera").AddComponent<Camera>().transform.localPosition = new Vector3(0, 0, -10);
		var canvas = add(null, "Canvas").transform;
		var help = add(canvas, "help").transform;
		var info = add(help, "info", 0, 0, false).transform;
		var startText = add(info, "text").AddComponent<Text>();
		add(info, "title").transform.localScale = new Vector3(1, 0, 1);
		add(help, "info1", 1200, 0, false);
		var end = add(canvas, "end", 1400, 0, false).transform;
		foreach (var name in "reStart redo tips gameCenter rate share".Split()) add(end, name, 0, -200);
		end.FindChild("tips").gameObject.AddComponent<Image>();
		var bts = add(add(canvas, "playing").transform, "bts", 0, -80).transform;
		foreach (var name in new[] { "0", "1", "2" }) add(bts, name).AddComponent<Buttonlistener>();
		var win = add(canvas, "win", 0, 0, false);
		add(win.transform, "next");
		var url = add(canvas, "url").AddComponent<Text>();
		url.text = "https://example.com/pic";
		add(null, "startBts", 0, -3.475f).tag = "startBts";
		add(null, "shareItems", 0, -1.1f).tag = "shareItems";
		add(null, "ground", 0, -1);
		// Game.Start records this position, x -3, and each loadLevel puts the player back there.
		var player = add(null, "player", -3);
		player.AddComponent<Rigidbody2D>();
		player.AddComponent<SpriteRenderer>();
		player.AddComponent<Animator>();

		// The holder is hidden, so while it stays hidden the templates' scripts do not run and
		// GameObject.Find skips them. Game.loadLevel copies a template to the root, where the copy
		// is active.
		var holder = add(null, "levels", 0, 0, false).transform;
		var levels = Enumerable.Range(0, 6).Select(i => add(holder, "level" + i)).ToArray();
		var level = levels[0].transform;
		touch(level, "m0_bt", 2, 0);
		touch(level, "tipBc", 0, 2);
		foreach (var name in new[] { "lau4", "lau5", "lau6", "lau7", "lau8" }) said(level, name);
		add(level, "car", -8, 0, false).AddComponent<SpriteRenderer>();
		var coin = add(level, "coin", 0, 1, false);
		coin.transform.localScale = new Vector3(0, 0, 0);
		coin.AddComponent<Rigidbody2D>().gravityScale = 0;
		add(level, "m1", 0, 0, false);
		var prop = add(level, "prop", 4, 0);
		prop.AddComponent<Prop>();
		prop.AddComponent<SpriteRenderer>().flipX = true;
		// Game.toUpAn_l2 raises this m0 by 3 in the loaded copy. The m0 of levels[4] and the g3 of
		// levels[5] are what bt_l4 and Player.g3Down_l5 lower by 3.
		add(levels[2].transform, "m0");
		level = levels[3].transform;
		add(level, "m0", 5).AddComponent<Collider2D>();
		said(level, "lau3");
		var ball = add(level, "ball", 5, 4);
		ball.AddComponent<Prop>();
		// The ball holds gravityScale 0 until Game.tapBall_l3 sets it to 1, which show reports.
		ball.AddComponent<Rigidbody2D>().gravityScale = 0;
		touch(level, "bt_l3", -2, 2);
		add(levels[4].transform, "m0");
		touch(levels[4].transform, "bt_l4", -2, 2);
		level = levels[5].transform;
		add(level, "g3", 2).AddComponent<Collider2D>();
		add(level, "pig", 3).AddComponent<SpriteRenderer>();
		add(level, "p3", 4);
		add(level, "lau1", 0, 3, false);
		said(level, "lau3");
		add(level, "prop", 2, 2).AddComponent<Prop>();

		var game = add(null, "Game").AddComponent<Game>();
		game.test = test;
		game.player = player.AddComponent<Player>();
		game.win_obj = win;
		game.pic_url = url;
		game.levels = levels;
		var gui = add(null, "Gui").AddComponent<Gui>();
		gui.endObj = end.gameObject;
		gui.start_text = startText;
		gui.uiCanvas = canvas.gameObject;
		add(null, "InputManager").AddComponent<InputManager>();
		var sound = add(null, "Sound").AddComponent<Sound>();
		sound.sounds = Enumerable.Range(0, 28).Select(i => new AudioClip()).ToArray();
		sound.auSources = Enumerable.Range(0, 4).Select(i => sound.gameObject.AddComponent<AudioSource>()).ToArray();
		add(null, "Share").AddComponent<Share>();
		add(null, "GameCenter").AddComponent<GameCenter>();
	}

	// The object of that name or path: the newest active one, else the newest hidden one.
	public static GameObject find(string path) {
		var all = Engine.objects.Where(o => o.hasPath(path)).ToList();
		// After a level loads, "level0/m0_bt" matches both the template and its copy. The copy
		// wins because it is active and made later. No match throws, which Main reports.
		return all.LastOrDefault(o => o.activeInHierarchy) ?? all.LastOrDefault() ?? throw new Exception("no object " + path);
	}

	// Where the object is seen on the screen: the camera's view, 100 pixels a unit.
	public static Vector2 screenPoint(GameObject go) {
		// With the camera at (0, 0, -10) on a 1136 by 640 screen, an object at (2, 0) gives (768,
		// 320), which Camera.ScreenPointToRay maps back to (2, 0).
		var p = go.transform.position - Camera.main.transform.position;
		return new Vector2(p.x * 100 + Screen.width / 2f, p.y * 100 + Screen.height / 2f);
	}

	public static void command(string line) {
		var a = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		if (a.Length == 0) return;
		// Except for step and key, the second word names an object that is looked up first, so an
		// unknown name fails before any case runs.
		var go = a.Length > 1 && a[0] != "step" && a[0] != "key" ? find(a[1]) : null;
		switch (a[0]) {
		case "step":
			// "step 50" is 50 steps of 0.02 s, one second of game time.
			Engine.Step(int.Parse(a[1]));
			break;
		case "tap":
			// The touch is held for one step and gone the next, so scripts reading Input see a
			// press and then a release.
			Input.touches = new[] { new Touch { position = screenPoint(go) } };
			Engine.Step();
			Input.touches = new Touch[0];
			Engine.Step();
			break;
		case "key":
			// The key is down for one step only, since Step clears the keys at its end.
			Input.keys.Add(Enum.Parse<KeyCode>(a[1]));
			Engine.Step();
			break;
		case "click":
			InputManager.instance.onClick(go);
			break;
		case "call":
			// "call Game showWin" runs showWin on each script of the Game object that has it.
			go.SendMessage(a[2]);
			break;
		case "down":
			go.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData());
			break;
		case "up":
			go.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData());
			break;
		case "enter":
			go.GetComponent<IPointerEnterHandler>().OnPointerEnter(new PointerEventData());
			break;
		case "exit":
			go.GetComponent<IPointerExitHandler>().OnPointerExit(new PointerEventData());
			break;
		case "hit":
			// "hit player ground" hands the player a collision with ground, which clears
			// Player.isJumping.
			go.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = find(a[2]) });
			break;
		case "trigger":
			go.SendMessage("OnTriggerEnter2D", find(a[2]).GetComponent<Collider2D>());
			break;
		case "show":
			Console.WriteLine(describe(go));
			break;
		default:
			Console.WriteLine("unknown command: " + line);
			break;
		}
	}

	public static string describe(GameObject go) {
		var t = go.transform;
		var s = $"{go.name}: {(go.activeInHierarchy ? "active" : "hidden")}, position {t.position}, local {t.localPosition}, scale {t.localScale}, angles {t.eulerAngles}";
		if (go.GetComponent<Text>() is Text text) s += $", text \"{text.text}\"";
		if (go.GetComponent<Image>() is Image image) s += ", colour " + image.color;
		if (go.GetComponent<SpriteRenderer>() is SpriteRenderer sprite) s += ", flipX " + sprite.flipX + (sprite.enabled ? "" : ", sprite off");
		if (go.GetComponent<Rigidbody2D>() is Rigidbody2D body) s += $", velocity {body.velocity}, gravityScale {body.gravityScale}";
		if (go.GetComponent<Animator>() is Animator animator) s += ", animation " + animator.state;
		return s;
	}
}

// The scenes of the build, made in code as the engine would load them from scene files: objects,
// inspector values and the buttons that the typed lines press.
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds each scene in code, one method per scene, and fills buttons with what typed lines can
/// press; SceneManager runs a builder after Engine.Clear has dropped the previous scene's objects,
/// and every builder empties buttons first, either directly or through MakeBoard or Page.
/// </summary>
public static class Scenes
{
	/// <summary>
	/// Program.Do looks actions up here; the float is the number typed after the command word, or 0
	/// when none follows.
	/// </summary>
	public static readonly Dictionary<string, Action<float>> buttons = new Dictionary<string, Action<float>>();
	/// <summary>
	/// This is the target of a typed "type" line; only PlayScene sets it, and Clear resets it to
	/// null.
	/// </summary>
	public static InputField input;
	static bool registered;

	public static void Register()
	{
		// Program.Start calls Register on every run, and without this flag the build list would
		// gain each scene a second time.
		if (registered)
			return;
		registered = true;
		// A scene's number is its place in this list, so LoadScene(0), used when no scene is
		// named, opens entrance.
		SceneManager.Add("entrance", Entrance);
		SceneManager.Add("playScene", PlayScene);
		SceneManager.Add("__EditModeScene3", Match);
		SceneManager.Add("settings", Settings);
		SceneManager.Add("Loading", Loading);
		SceneManager.Add("lobby", Lobby);
		SceneManager.Add("OnlineScene", OnlineScene);
		SceneManager.Add("_Loader", Loader);
		SceneManager.Add("history", History);
		SceneManager.Add("howToPlay", HowToPlay);
		SceneManager.Add("classic", Classic);
	}

	/// <summary>
	/// The GameObject constructor adds the object to Engine.objects, the list Program.Print walks,
	/// so any text it carries is printed while it is active in the hierarchy.
	/// </summary>
	static GameObject Make(string name, float x = 0, float y = 0, float z = 0, GameObject parent = null, bool active = true)
	{
		var o = new GameObject(name);
		o.transform.position = new Vector3(x, y, z);
		o.transform.parent = parent?.transform;
		o.SetActive(active);
		return o;
	}

	/// <summary>
	/// Print shows a label only while its object is active in the hierarchy, so labels under
	/// winDialog or another inactive parent stay hidden until that parent is shown.
	/// </summary>
	static Text Label(string name, string text = "", GameObject parent = null)
	{
		var label = Make(name, parent: parent).AddComponent<Text>();
		label.text = text;
		return label;
	}

	static void Button(string name, Action<float> press) => buttons[name] = press;

	static void Clear()
	{
		buttons.Clear();
		input = null;
	}

	static void Entrance()
	{
		Clear();
		var entrance = Make("Camera", 0, 10, -10).AddComponent<Entrance>();
		entrance.targetPosition = Make("targetPosition", 0, 5, -4).transform;
		entrance.moveSpeed = 1.5f;
		entrance.canvas = Make("canvas");
		entrance.text = Make("text");
		entrance.text.AddComponent<TextMesh>().text = "MANGALA";
		entrance.mangalaTable = Make("table");
		// Animation's indexer gives null for any clip not added, so each clip a script looks up
		// must be added here by name.
		entrance.mangalaTable.AddComponent<Animation>().AddClip("Open", 1f);
		entrance.image = Make("fade", active: false).AddComponent<Image>();
		// Because quit is registered here, Program.Main sends a typed quit to this button instead
		// of stopping.
		Button("start", _ => entrance.Button());
		Button("settings", _ => entrance.Settings());
		Button("quit", _ => entrance.quit());
	}

	static void Loading()
	{
		Clear();
		var rotate = Make("spinner").AddComponent<Rotate>();
		rotate.txt = Label("status");
		rotate.speed = 90;
		// This must be a name registered above; loading any other name is reported as unknown and
		// ignored.
		rotate.levelName = "playScene";
	}

	static void PlayScene()
	{
		Clear();
		var menu = Make("menu");
		var gezinti = menu.AddComponent<Gezinti>();
		gezinti.menu = "entrance";
		gezinti.Settings = "settings";
		gezinti.history = "history";
		gezinti.howToPlay = "howToPlay";
		gezinti.onlineScene = "lobby";
		var name = menu.AddComponent<Name>();
		name.nameDialog = Make("nameDialog");
		// The field is nested under nameDialog, so Print shows it only while the dialog is active;
		// typed "type" lines write to it.
		input = name.inputField = Make("nameField", parent: name.nameDialog).AddComponent<InputField>();
		var spawner = Make("spawner", 0, 1, 0).AddComponent<Spawner>();
		spawner.spawner = spawner.gameObject;
		spawner.turner = Make("turner", 0, 1, 0);
		spawner.speed = 45;
		spawner.ballPrefab = Make("ball", 0, 1, 0).transform;
		Button("single", _ => gezinti.SinglePlayer());
		Button("online", _ => gezinti.Online());
		Button("settings", _ => gezinti.back());
		Button("history", _ => gezinti.historys());
		Button("howto", _ => gezinti.HowPlay());
		Button("menu", _ => gezinti.backtoMenu());
		Button("ok", _ => name.Ok());
		Button("name", _ => name.showDialog());
	}

	static void Loader()
	{
		Clear();
		// GameManager is added first because Attach sends Awake at once, so Instance is already
		// set when _Loader's Awake runs.
		Make("GameManager").AddComponent<GameManager>();
		Make("_Loader").AddComponent<_Loader>();
	}

	static Sprite[] Sprites(string name, int count) =>
		Enumerable.Range(0, count).Select(i => new Sprite { name = name + " " + i }).ToArray();

	static void Settings()
	{
		Clear();
		var colors = Make("colorManager").AddComponent<ColorManager>();
		colors.ball = Make("ball").AddComponent<Image>();
		colors.imgs = Sprites("skin", 9);
		colors.scoreText = Label("score");
		colors.tggle = Make("speed").AddComponent<Toggle>();
		var group = new[] { colors.easy = Make("easy").AddComponent<Toggle>(), colors.normal = Make("normal").AddComponent<Toggle>(), colors.hard = Make("hard").AddComponent<Toggle>() };
		// These are covers with scoreLimit 2500 and 5000, each with its label as a child, so the
		// label is printed only while its cover is active.
		foreach (var limit in new[] { 2500, 5000 })
		{
			var cover = Make("cover" + limit).AddComponent<DisableWithScore>();
			cover.scoreLimit = limit;
			cover.txt = Label("cover" + limit + "Text", parent: cover.gameObject);
		}
		var settings = Make("settingsManager").AddComponent<SettingsManager>();
		// The number is cut to an int, so "color 3.9" calls changeColor(3).
		Button("color", n => colors.changeColor((int)n));
		foreach (var toggle in group)
			Button(toggle.name, _ =>
			{
				// One press turns that toggle on and the other two off; foreach gives each lambda
				// its own toggle, so every button keeps the one it was made for.
				foreach (var other in group)
					other.isOn = other == toggle;
			});
		Button("speed", _ =>
		{
			colors.tggle.isOn = !colors.tggle.isOn;
			colors.Speed();
		});
		Button("sensitivity", x => settings.Sensitivity(x));
		Button("reset", _ => settings.ResetSensitivity());
		Button("invert", _ => settings.InvertYAxis());
		Button("back", _ => colors.Back());
	}

	// The match's board, hands and rules, shared by the match against the computer and the online one.
	class Board
	{
		public MangalaControllerV2 player;
		public AI computer;
		public AISystem aiSystem;
		public GameObject blocker;
		public GameObject[] computersPits;
		/// <summary>
		/// The order is A0–A5, AS, P0–P5 written twice, giving 26 entries where index i and i + 13
		/// are the same pit.
		/// </summary>
		public GameObject[] computersOrder;
	}

	static GameObject Pit(string name, string facing, float x, float z, int holeNum, int forwardNum, bool playerHole, bool store, Sprite[][] skins)
	{
		var pit = Make(name, x, 0, z);
		// Each pit is tagged with its own name, the name that facing uses to point at the pit
		// across; stores get an empty facing.
		pit.tag = name;
		var count = pit.AddComponent<ButtonCount>();
		count.holeNum = holeNum;
		count.count = store ? 0 : 4;
		count.playerHole = playerHole;
		count.lastHole = store;
		count.lastHoleObject = holeNum;
		count.tagg = facing;
		count.forwardNum = forwardNum;
		count.txt = pit.AddComponent<Text>();
		count.image = pit.AddComponent<Image>();
		(count.img, count.img2, count.img3, count.img4, count.img5) = (skins[0], skins[1], skins[2], skins[3], skins[4]);
		(count.img6, count.img7, count.img8, count.img9, count.img10) = (skins[5], skins[6], skins[7], skins[8], skins[9]);
		return pit;
	}

	static Board MakeBoard(bool online)
	{
		Clear();
		var board = new Board();
		// There are ten sets of twelve sprites; Pit hands set 0 to img, set 1 to img2, and so on
		// up to set 9 in img10.
		var skins = Enumerable.Range(0, 10).Select(s => Sprites("skin" + s, 12)).ToArray();
		// Pk faces A(5-k); the player's pits run left to right, the computer's right to left.
		var p = new GameObject[7];
		var a = new GameObject[7];
		// forwardNum is the index of the facing pit, e.g. P1 at x -1.5 faces A4 and gets
		// forwardNum 4.
		for (int k = 0; k < 6; k++)
			p[k] = Pit("P" + k, "A" + (5 - k), -2.5f + k, -3f, k, 5 - k, true, false, skins);
		p[6] = Pit("PS", "", 3.5f, -2.5f, 6, 0, true, true, skins);
		// A0 to A5 run from x 2.5 down to -2.5, so A0 sits across P5; on this side forwardNum is
		// the pit's own index.
		for (int j = 0; j < 6; j++)
			a[j] = Pit("A" + j, "P" + (5 - j), 2.5f - j, -2f, j, j, false, false, skins);
		a[6] = Pit("AS", "", -3.5f, -2.5f, 6, 0, false, true, skins);
		// The order is P0–P5, PS, A0–A5, skipping the computer's store, then written twice, giving
		// 26 entries with index 13 being P0 again.
		var playersOrder = p.Concat(a.Take(6)).ToArray();
		playersOrder = playersOrder.Concat(playersOrder).ToArray();
		var computersOrder = a.Concat(p.Take(6)).ToArray();
		board.computersOrder = computersOrder = computersOrder.Concat(computersOrder).ToArray();
		board.computersPits = a.Take(6).Reverse().ToArray();
		var aiSystem = board.aiSystem = Make("AISystem").AddComponent<AISystem>();
		foreach (var pit in p.Concat(a))
			pit.GetComponent<ButtonCount>().aiSystem = aiSystem;

		board.blocker = Make("blocker");
		var fade = Make("fade").AddComponent<Image>();
		var winDialog = Make("winDialog", active: false);
		var chckWin = aiSystem.gameObject.AddComponent<CheckWin>();
		var score = Make("score").AddComponent<Score>();
		score.txt = Label("points", parent: winDialog);
		score.OutcomeText = Label("outcome", parent: winDialog);
		score.txtScore = Label("totalScore", parent: winDialog);
		score.hole1 = p[6].GetComponent<ButtonCount>();
		score.hole2 = a[6].GetComponent<ButtonCount>();
		score.winDialog = winDialog;
		score._isOnline = online;

		var player = board.player = Make("playerHand", 0, 1, -3.35f).AddComponent<MangalaControllerV2>();
		var computer = board.computer = Make("computerHand", 0, 1, -1.55f).AddComponent<AI>();
		foreach (var hand in new MonoBehaviour[] { player, computer })
		{
			var animation = hand.gameObject.AddComponent<Animation>();
			animation.AddClip("Take", 0.5f);
			animation.AddClip("Drop", 0.5f);
		}
		(player.chckWin, player.image, player.aiSystem, player.blocker, player.winDialog) = (chckWin, fade, aiSystem, board.blocker, winDialog);
		player.holeButtons = playersOrder;
		player.positions = playersOrder.Select(o => o.transform).ToArray();
		player.enemyHole = a[6].GetComponent<ButtonCount>();
		player._isOnline = online;
		(computer.chckWin, computer.image, computer.aiSystem, computer.blocker, computer.winDialog) = (chckWin, fade, aiSystem, board.blocker, winDialog);
		computer.holeButtons = computersOrder;
		computer.positions = computersOrder.Select(o => o.transform).ToArray();
		computer.enemyHole = p[6].GetComponent<ButtonCount>();

		aiSystem.playersHoles = playersOrder;
		aiSystem.enemyHoles = computersOrder;
		aiSystem.ai = computer;
		aiSystem.online = online;
		aiSystem.txt = Label("turn");
		aiSystem.canPlay = true;
		aiSystem.gameObject.AddComponent<FindZeroHole>();
		aiSystem.gameObject.AddComponent<FindDouble>();
		aiSystem.gameObject.AddComponent<FindLastHoleSix>();
		aiSystem.gameObject.AddComponent<DefansiveDouble>();
		aiSystem.gameObject.AddComponent<DefansiveZero>();
		(chckWin.mangalaController, chckWin.ai, chckWin.score) = (player, computer, score);
		var ball = Make("ball");
		ball.AddComponent<Colors>().ball = ball.AddComponent<Image>();
		return board;
	}

	static void Match()
	{
		// MakeBoard clears the scene and builds the shared board; the rest wires the Match-only
		// components to its hands and pits.
		var board = MakeBoard(false);
		var aim = Make("aiControl").AddComponent<AIControlMove>();
		var enemy = aim.gameObject.AddComponent<EnemyTurnController>();
		(aim.ai, aim.aiPlayer, aim.blocker, aim.checkBest) = (board.computer, board.player, board.blocker, enemy);
		aim.txt = Label("turnText");
		aim.rxt = Label("force");
		aim.holes = board.computersPits;
		aim.frontHoles = board.computersOrder;
		(enemy.holes, enemy.aim, enemy.chckWin, enemy.ai, enemy.aiPlayer) = (board.computersOrder, aim, board.player.chckWin, board.computer, board.player);
		enemy.txt = Label("clock");
		board.player.aiControlMove = aim;
		board.computer.acm = aim;
		var tester = Make("tester").AddComponent<Tester>();
		(tester.ctrl, tester.aim) = (board.player, aim);
		var garanti = Make("garanti").AddComponent<Garanti>();
		(garanti.ai, garanti.blocker, garanti.holes) = (board.computer, board.blocker, board.computersPits);
		garanti.txt = Label("garantiText");
		var changeValue = Make("changeValue").AddComponent<ChangeValue>();
		changeValue.txt = Label("holeNumber");
		Button("pit", n =>
		{
			board.player.Hole((int)n);
			changeValue.HoleNumber((int)n);
		});
		Button("speed", _ =>
		{
			board.player.speed();
			board.computer.speed();
		});
		Button("close", _ => board.player.closeDialog());
		Button("retry", _ => board.player.Retry());
	}

	static void Lobby()
	{
		Clear();
		var network = Make("network").AddComponent<NetworkControll>();
		// NetworkView.RPC sends only to behaviours on its own object, so the view shares
		// NetworkControll's object.
		network.networkV = network.gameObject.AddComponent<NetworkView>();
		network.txt = Label("lobbyText");
	}

	static void OnlineScene()
	{
		// This is the same board as Match with online set, plus the warning dialog, hint, clocks
		// and two networked player objects.
		var board = MakeBoard(true);
		board.aiSystem.playersTurn = true;
		board.aiSystem.playerCanPlay = true;
		var warningDialog = board.aiSystem.warningDialog = Make("warningDialog", active: false);
		warningDialog.AddComponent<Text>().text = "Oyundan çıkmak istiyor musunuz?";
		board.player.gameController = board.player.gameObject;
		// The view sits on the hand itself, so an RPC through it reaches MangalaControllerV2 on
		// that object.
		board.player.gameObject.AddComponent<NetworkView>();
		board.player.canPlayNowOnline = true;
		var hint = Make("hint").AddComponent<HintArrow>();
		hint.arrow = Make("arrow", active: false);
		hint.arrow.AddComponent<Text>().text = "İpucu: oynamak için bir kuyuya dokunun";
		hint.glow = Make("glow").AddComponent<Image>();
		var clock = Make("onlineClock").AddComponent<Clock>();
		clock.txt = Label("clockText");
		clock.waitingDialog = Make("waitingDialog", active: false);
		var countDown = Make("countDown").AddComponent<CountDown>();
		countDown.txt = Label("countDownText", "10:00");
		countDown.minute = 10;
		// Both objects are tagged Player, with Player1 as this side's own; each label child has a
		// TextMesh, which Print lists.
		foreach (var (name, z, mine) in new[] { ("Player1", -6f, true), ("Player2", 4f, false) })
		{
			var player = Make(name, 0, 1, z);
			player.tag = "Player";
			player.AddComponent<NetworkView>().isMine = mine;
			var label = Make(name + "Label", 0, 2, z, player);
			label.AddComponent<TextMesh>();
			label.AddComponent<DisplayNames>();
		}
		Button("pit", n => board.player.OnlineHole((int)n));
		Button("yes", _ => board.aiSystem.WarningDialogYes());
		Button("no", _ => board.aiSystem.WarningDialogNo());
		Button("leave", _ => board.aiSystem.loadPlayScene());
		Button("close", _ => board.player.closeDialogOnline());
		Button("hinted", _ => hint.Hinted());
	}

	static void Page(string title)
	{
		Clear();
		var page = Make("page");
		page.AddComponent<Escape>();
		var gezinti = page.AddComponent<Gezinti>();
		Label("title", title);
		Button("menu", _ => gezinti.playMenu());
	}

	static void History() => Page("Geçmiş");

	static void HowToPlay() => Page("Nasıl Oynanır?");

	static void Classic()
	{
		Clear();
		// The pits are in sowing order with PS at index 6 and no second store, unlike MakeBoard's
		// board.
		var names = new[] { "P0", "P1", "P2", "P3", "P4", "P5", "PS", "A0", "A1", "A2", "A3", "A4", "A5" };
		var holes = new Transform[names.Length];
		for (int i = 0; i < names.Length; i++)
		{
			// x is -2.5 to 2.5 for P0–P5, 3.5 for PS, then 8.5 - i, e.g. A0 (i = 7) sits at 1.5
			// and A5 (i = 12) at -3.5.
			var pit = Make(names[i], i < 6 ? -2.5f + i : i == 6 ? 3.5f : 8.5f - i, 0, i < 6 ? -3f : i == 6 ? -2.5f : -2f);
			var count = pit.AddComponent<ButtonCount>();
			count.count = i == 6 ? 0 : 4;
			count.lastHole = true;
			count.txt = pit.AddComponent<Text>();
			holes[i] = pit.transform;
		}
		var hand = Make("hand", 0, 1, -4);
		hand.AddComponent<Animation>().AddClip("Take", 0.5f);
		var controller = hand.AddComponent<MangalaController>();
		controller.holes = controller.positions = holes;
		controller.startPos = Make("handRest", 0, 1, -4).transform;
		controller.nextPlayerText = Label("nextPlayer");
		controller.waitTime = 0.5f;
		controller.currentHole = 1;
		var pits = new Action[] { controller.firstHole, controller.secondHole, controller.thirdHole, controller.fourthtHole, controller.fifthHole, controller.sixthHole };
		// The pit number is 1-based: pit 1 runs firstHole and pit 6 runs sixthHole; a whole part
		// outside 1–6 throws, which Program.Do catches and writes to the error stream.
		Button("pit", n => pits[(int)n - 1]());
	}
}

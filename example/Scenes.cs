// The scene builders: the objects that Unity would load from the game's scene files, with the
// behaviours and the fields their scripts read. Art is blank. Board squares are odd x z from -7 to 7.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes {
	/// <summary>
	/// Player.Load looks builders up by these names; Program loads start first.
	/// </summary>
	public static void Register() {
		Player.scenes["start"] = BuildStart;
		Player.scenes["menu"] = BuildMenu;
		Player.scenes["tut"] = BuildTut;
		Player.scenes["newlevel"] = BuildNewLevel;
	}

	static GameObject Make(string name, float x, float y, float z, Transform parent = null) {
		GameObject go = new GameObject(name);
		// The parent is set before localPosition, so the coordinates are relative to the parent;
		// with no parent they are world coordinates.
		go.transform.parent = parent;
		go.transform.localPosition = new Vector3(x, y, z);
		return go;
	}

	static GameObject MakeTagged(string name, string tag, float x, float y, float z) {
		GameObject go = Make(name, x, y, z);
		go.tag = tag;
		return go;
	}

	// Orthographic, straight down, with the board in view.
	static void MakeCamera(Transform parent = null) {
		// Under a parent the camera sits at the parent's origin; on its own it is 30 units above
		// the board.
		GameObject go = MakeTagged("Main Camera", "MainCamera", 0f, parent == null ? 30f : 0f, 0f);
		go.transform.parent = parent;
		go.AddComponent<Camera>().orthographicSize = 9f;
	}

	static GameObject MakeBoard() {
		GameObject board = MakeTagged("board", "board", 0f, -1.5f, 0f);
		// 16 by 16 covers the eight odd squares each way, from -8 to 8, each square 2 units wide.
		board.AddComponent<BoxCollider>().size = new Vector3(16f, 1f, 16f);
		return board;
	}

	// Off the board at x -9, where the game parks it before a serve.
	static Transform MakeBall() {
		GameObject ball = MakeTagged("ball", "Player", -9f, -0.5f, 0f);
		ball.AddComponent<SphereCollider>().radius = 0.4f;
		return ball.transform;
	}

	// Each Text sits under a panel, which the game hides through the text's parent.
	static Text MakeText(string name) {
		GameObject panel = new GameObject(name + " panel");
		// The returned Text's parent is the panel, which Attach relies on.
		return Make(name, 0f, 0f, 0f, panel.transform).AddComponent<Text>();
	}

	static GameObject MakeButton(string name) {
		GameObject button = new GameObject(name);
		// The label child carries the Text and is named after the button.
		Make(name + " label", 0f, 0f, 0f, button.transform).AddComponent<Text>();
		return button;
	}

	static object Create(Type type, string name) {
		if(type == typeof(GameObject)) {
			return new GameObject(name);
		} else if(type == typeof(Transform)) {
			return new GameObject(name).transform;
		} else if(type == typeof(Text)) {
			return MakeText(name);
		} else if(type == typeof(Material)) {
			return new Material(name);
		} else if(type == typeof(AudioClip)) {
			return new AudioClip(name);
		}
		// Any other type gives null, which leaves the field null.
		return null;
	}

	// Gives each public field still empty an object named after it; arrays get the lengths given.
	static void Fill(MonoBehaviour behaviour, params (string field, int length)[] lengths) {
		Dictionary<string, int> arrays = new Dictionary<string, int>();
		foreach((string field, int length) in lengths) {
			// A field listed twice takes its last length.
			arrays[field] = length;
		}
		foreach(FieldInfo f in behaviour.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public)) {
			// A field set before Fill keeps its value, and a value-type field is never null, so
			// only unset references are filled.
			if(f.GetValue(behaviour) != null) {
				continue;
			}
			// Example: ("butText", 3) on a Text[] field gives butText0 to butText2, each in its
			// own panel; an array field not listed stays null, and an element type Create doesn't
			// know gives an array of nulls.
			if(f.FieldType.IsArray && arrays.ContainsKey(f.Name)) {
				Array items = Array.CreateInstance(f.FieldType.GetElementType(), arrays[f.Name]);
				for(int i = 0; i < items.Length; i++) {
					items.SetValue(Create(f.FieldType.GetElementType(), f.Name + i), i);
				}
				f.SetValue(behaviour, items);
			} else if(!f.FieldType.IsArray) {
				f.SetValue(behaviour, Create(f.FieldType, f.Name));
			}
		}
	}

	static void BuildStart() {
		MakeCamera();
		GameObject manager = new GameObject("manager");
		managerScript m = manager.AddComponent<managerScript>();
		manager.AddComponent<adScript>();
		manager.AddComponent<screenshot>();
		m._loadTrans = Make("loading panel", 0f, 0f, 0f, manager.transform).transform;
		m.loadText = Make("loadText", 0f, 0f, 0f, m._loadTrans).AddComponent<Text>();
		m.clickSound = new AudioClip("click");
	}

	static void BuildMenu() {
		MakeCamera();
		menuPlayScript menu = new GameObject("menu").AddComponent<menuPlayScript>();
		menu._ballTrans = Make("ball", 8.5f, 1.6f, 6f).transform;
		menu._whiteKingTrans = Make("white king", 8.75f, 0f, 5f).transform;
		menu._blackKingTrans = Make("black king", 0f, 0f, 5f).transform;
		menu.musicOb = new GameObject("musicOb");
		menu.musicOb.AddComponent<AudioSource>();
		// Fill runs after the fields set above, so it keeps them and creates the rest, including
		// the panels Attach needs next.
		Fill(menu, ("titleText", 2), ("butText", 3), ("settingsText", 3), ("gdpr1Text", 2), ("gdpr2Text", 3),
			("rateText", 2), ("gameText", 5), ("menuStart", 5));
		Attach(menu._settingsTrans, menu.settingsText);
		Attach(menu._gdpr1Ob.transform, menu.gdpr1Text);
		Attach(menu._gdpr2Ob.transform, menu.gdpr2Text);
		Attach(menu._rateOb.transform, menu.rateText);
		Attach(menu._gamesOb.transform, menu.gameText);
		Attach(menu._gamesOb.transform, menu.gameTit);
		// Each panel hides together with the text panels attached to it.
		menu._gdpr1Ob.SetActive(false);
		menu._gdpr2Ob.SetActive(false);
		menu._rateOb.SetActive(false);
		menu._gamesOb.SetActive(false);
	}

	// Puts the texts' panels into the panel that shows them.
	static void Attach(Transform owner, params Text[] texts) {
		foreach(Text text in texts) {
			text.transform.parent.parent = owner;
		}
	}

	static void BuildTut() {
		MakeCamera();
		MakeBoard();
		tutScript tut = new GameObject("tut").AddComponent<tutScript>();
		tut._ballTrans = MakeBall();
		tut._spotTrans = Make("spot", 1f, 3f, -20f).transform;
		tut._handServe = Make("hand", -9f, 1f, 0f);
		tut._handServe.AddComponent<handBounce>().height = 0.5f;
		tut.tutObs = new GameObject[6];
		for(int i = 0; i < 6; i++) {
			tut.tutObs[i] = new GameObject("tutObs" + i);
			// Only the first group is active; the other groups' items are inactive in the
			// hierarchy even where they are active themselves.
			tut.tutObs[i].SetActive(i == 0);
		}
		// Each step group's objects: the pieces on their squares, and the hints the steps show.
		tut.tut1 = TutGroup("tut1", 0, 6, tut, new[] { 0, 1, 2, 3 }, (4, -1f, -7f));
		tut.tut2 = TutGroup("tut2", 1, 6, tut, new[] { 1, 2, 3 }, (4, 5f, -5f), (5, -7f, 7f));
		tut.tut3 = TutGroup("tut3", 2, 5, tut, new[] { 1, 2, 3 }, (0, 7f, 5f), (4, 7f, -3f));
		tut.tut4 = TutGroup("tut4", 3, 9, tut, new[] { 1, 2, 5, 7 }, (0, -7f, 7f), (8, 3f, -7f));
		tut.tut5 = TutGroup("tut5", 4, 6, tut, new int[0], (0, 5f, -7f));
		tut.tut6 = TutGroup("tut6", 5, 7, tut, new int[0], (0, -1f, -5f));
		// Fill comes after tutObs is set, so the groups built above are kept.
		Fill(tut, ("butText", 2), ("soundHits", 3), ("gameText", 5));
		tut.pauseScreen.SetActive(false);
		tut.finishScreen.SetActive(false);
	}

	static GameObject[] TutGroup(string name, int group, int length, tutScript tut, int[] hidden, params (int index, float x, float z)[] pieces) {
		GameObject[] items = new GameObject[length];
		for(int i = 0; i < length; i++) {
			items[i] = Make(name + "[" + i + "]", 0f, 0f, 0f, tut.tutObs[group].transform);
			// Indices in hidden start inactive; e.g. tut1 gets six items with 0 to 3 inactive.
			items[i].SetActive(Array.IndexOf(hidden, i) < 0);
		}
		foreach((int index, float x, float z) in pieces) {
			// Positions are local to the group object; e.g. tut1's item 4 goes to (-1, -0.85, -7).
			items[index].transform.localPosition = new Vector3(x, -0.85f, z);
		}
		return items;
	}

	static void BuildNewLevel() {
		GameObject rig = Make("_camRotTrans", 0f, 30f, 0f);
		// The rig is tilted 60 degrees about x, and the camera is made its child at the rig's
		// origin.
		rig.transform.rotation = Quaternion.Euler(60f, 0f, 0f);
		MakeCamera(rig.transform);
		MakeBoard();
		guiScript gui = new GameObject("gui").AddComponent<guiScript>();
		// No array lengths are given, so any array fields of gui stay null.
		Fill(gui);
		gui.pauseScreen.SetActive(false);

		newInput game = new GameObject("game").AddComponent<newInput>();
		game._camRotTrans = rig.transform;
		game._ballTrans = MakeBall();
		game.serveText = new GameObject("serveText");
		game.serveText.AddComponent<Image>();
		game.butWhite = new GameObject[3];
		game.butBlack = new GameObject[3];
		for(int i = 0; i < 3; i++) {
			game.butWhite[i] = MakeButton("butWhite" + i);
			game.butBlack[i] = MakeButton("butBlack" + i);
		}
		game.bonusText = new string[] { "BONUS 1", "BONUS 2", "BONUS 3", "BONUS 4", "BONUS 5", "BONUS 6" };
		game.selectLight = Make("selectLight", 1f, 3f, -20f).transform;
		game._hitSquareTrans = Make("_hitSquareTrans", 1f, 1.05f, -20f).transform;
		game._racquetTrans = Make("_racquetTrans", 1f, 0f, -20f).transform;
		game._racquetTransBlack = Make("_racquetTransBlack", 1f, 0f, -20f).transform;
		Fill(game, ("soundHits", 3), ("gameText", 5), ("skillTexts", 4));
		// The ace banner shows with the score panel.
		Attach(game.scoreText.transform.parent, game.aceText);
		game.aiSkillOb.SetActive(false);
		game.aceText.gameObject.SetActive(false);
		game.finishText.gameObject.SetActive(false);
		game.scoreText.transform.parent.gameObject.SetActive(false);
		game.menuText.transform.parent.gameObject.SetActive(false);

		// Rook 1, knight 2, bishop 3, queen 4, king 5 from x -7; pawns 0 in front.
		int[] backRow = { 1, 2, 3, 4, 5, 3, 2, 1 };
		string[] names = { "pawn", "rook", "knight", "bishop", "queen", "king" };
		foreach(string side in new[] { "white", "black" }) {
			float back = side == "white" ? -7f : 7f;
			float front = side == "white" ? -5f : 5f;
			for(int i = 0; i < 8; i++) {
				// backRow[i] picks both type and name; e.g. i = 4 gives 5, a king at x 1, and i =
				// 3 a queen at x -1. White's rows are z -7 and -5, Black's 7 and 5.
				MakePiece(game, side, backRow[i], names[backRow[i]], -7f + 2 * i, back);
				MakePiece(game, side, 0, names[0], -7f + 2 * i, front);
			}
		}
		for(int x = -7; x <= 7; x += 2) {
			for(int z = -7; z <= 7; z += 2) {
				// z is odd, so never 0: the 32 squares with z below 0 get a serveok marker, and
				// the other 32 get serveokBlack and blacksquares markers.
				if(z < 0) {
					MakeTagged("serveok", "serveok", x, 1.05f, z);
				} else {
					MakeTagged("serveokBlack", "serveokBlack", x, 1.05f, z);
					MakeTagged("blacksquares", "blacksquares", x, 1.05f, z);
				}
			}
		}
		// Enough move markers for the queen's longest list.
		for(int i = 0; i < 16; i++) {
			MakeTagged("squares_white", "squares_white", 0f, 1.05f, 0f).AddComponent<Renderer>();
		}
		for(int i = 0; i < 4; i++) {
			// Two crowds on each side, at x -11 and 11 and z -4 and 4: i 0 gives (-11, -4), i 3
			// gives (11, 4).
			Make("crowd", i < 2 ? -11f : 11f, 0f, i % 2 == 0 ? -4f : 4f).AddComponent<crowdScript>();
		}
	}

	static void MakePiece(newInput game, string side, int type, string name, float x, float z) {
		// Pieces are tagged by side, piece_white or piece_black, and each keeps a link to the
		// game.
		positionScript piece = MakeTagged(side + " " + name, "piece_" + side, x, 1.15f, z).AddComponent<positionScript>();
		piece.pieceType = type;
		piece._newInput = game;
	}
}

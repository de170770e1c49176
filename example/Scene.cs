/*
 * Builds the game's scene from new objects, adds their components and fills the public fields that
 * other scripts read. It then drives the scene in 0.02 s frames through Engine.Frame, passes
 * clicks by object name, and prints what is visible. Build must come first, because it resets the
 * engine and reloads PlayerPrefs. Describe and the find calls see only objects active in the
 * hierarchy, so hidden objects and the figure prefabs drop out of every listing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

/// <summary>
/// The host's part: lays out the game's objects and wires the components as the scene and the
/// Inspector do, runs frames at 50 a second, takes clicks and tells what the screen shows.
/// Art is a blank placeholder: materials and textures are only names.
/// </summary>
public static class Scene
{
	/// <summary>
	/// Run turns seconds into whole frames with Math.Round, so 6 s gives 300 frames, while 0.005 s
	/// rounds 0.25 down and runs none.
	/// </summary>
	public const float Frame = 0.02f;

	public static void Build()
	{
		// Clears the last scene's objects, behaviours and coroutines, resets time and the quit
		// flag, and reloads PlayerPrefs from the file, so Build can be called again in the same
		// process.
		Engine.Load();
		Material mat_blue = new Material { name = "mat_blue" };
		Material mat_yellow = new Material { name = "mat_yellow" };

		GameObject mur = new GameObject("Mur");
		_1v100_mob_light lumieres = mur.AddComponent<_1v100_mob_light>();
		lumieres.red_light = new Material { name = "red_light" };
		lumieres.off_screen = new Material { name = "off_screen" };
		lumieres.bip = mur.AddComponent<AudioSource>();
		// Counting from 6 to 402 in steps of 4 gives (402 - 6) / 4 + 1 = 100 screens, named
		// Cube_006 to Cube_402. Describe and the tests pick them out by the "Cube_" prefix.
		for (int numero = 6; numero <= 402; numero += 4)
		{
			GameObject ecran = Child(mur, "Cube_" + numero.ToString("000"));
			ecran.tag = "Blue Screen";
			ecran.AddComponent<Renderer>().material = mat_blue;
		}
		new GameObject("Son d'ambiance").AddComponent<AudioSource>().volume = 0.05f;

		GameObject question = new GameObject("Question");
		Picture(question, "question");
		Questions questions = question.AddComponent<Questions>();
		GameObject quest_t = Text(Child(question, "quest_t"));
		GameObject[] reps = new GameObject[3];
		GameObject[] ints = new GameObject[3];
		GameObject[] valids = new GameObject[3];
		for (int n = 0; n < 3; n++)
		{
			// "abc"[n] names the answer pictures' textures reponse_a, reponse_b and reponse_c.
			reps[n] = Picture(Child(question, "Reponse" + (n + 1)), "reponse_" + "abc"[n]);
			ints[n] = Text(Child(question, "intitule" + (n + 1)));
			valids[n] = Child(question, "valid" + (n + 1));
			valids[n].AddComponent<GUITexture>();
			// The marks start inactive, so GameObject.Find and Describe miss them until something
			// activates them. Their GUITexture has no texture yet.
			valids[n].SetActive(false);
		}
		questions.quest_t = quest_t;
		questions.int1 = ints[0];
		questions.int2 = ints[1];
		questions.int3 = ints[2];

		GameObject jokers = new GameObject("Jokers");
		GameObject[] boutons = new GameObject[] { Child(jokers, "Joker_Switch"), Child(jokers, "Joker_Trust"), Child(jokers, "Joker_Poll") };
		for (int n = 0; n < 3; n++)
		{
			// The buttons are stacked at heights 0.8, 0.62 and 0.44, which are 0.8 - 0.18n for
			// Switch, Trust and Poll.
			boutons[n].transform.position = new Vector3(0f, 0.8f - 0.18f * n, 0f);
			Press_Joker joker = boutons[n].AddComponent<Press_Joker>();
			joker.mat_yellow = mat_yellow;
			joker.mat_blue = mat_blue;
			joker.joker_s = boutons[0];
			joker.joker_t = boutons[1];
			joker.joker_p = boutons[2];
			joker.quest_t = quest_t;
			joker.rep1 = reps[0];
			joker.rep2 = reps[1];
			joker.rep3 = reps[2];
		}
		Texture2D valid_white = new Texture2D { name = "valid_white" };
		Texture2D valid_green = new Texture2D { name = "valid_green" };
		Texture2D valid_red = new Texture2D { name = "valid_red" };
		Texture2D valid_yellow = new Texture2D { name = "valid_yellow" };
		// The click script goes on all six answer objects, the three pictures and the three texts,
		// so a click on "ReponseN" or on "intituleN" reaches the same wiring.
		foreach (GameObject reponse in reps.Concat(ints))
		{
			test clic = reponse.AddComponent<test>();
			clic.valid1 = valids[0];
			clic.valid2 = valids[1];
			clic.valid3 = valids[2];
			clic.valid_white = valid_white;
			clic.valid_green = valid_green;
			clic.valid_red = valid_red;
			clic.valid_yellow = valid_yellow;
			clic.int1 = ints[0];
			clic.int2 = ints[1];
			clic.int3 = ints[2];
			clic.joker_s = boutons[0];
			clic.joker_t = boutons[1];
			clic.joker_p = boutons[2];
			clic.quest_t = quest_t;
			clic.rep1 = reps[0];
			clic.rep2 = reps[1];
			clic.rep3 = reps[2];
			clic.mat_yellow = mat_yellow;
			clic.mat_blue = mat_blue;
		}

		// These texts start empty, and Describe skips empty texts, so each one appears only once
		// something writes to it.
		Text(new GameObject("Poll_Text"));
		Text(new GameObject("Trust_Text"));
		GameObject elimination = new GameObject("Elimination gui");
		Text(Child(elimination, "People nb"));
		Text(Child(elimination, "money text"));
		Text(Child(Picture(new GameObject("Screen de Fin"), "ecran_fin"), "guiscore"));
		new GameObject("Best Scores");
		Picture(new GameObject("Ecran_Noir"), "ecran_noir");

		GameObject play = new GameObject("Bouton_Play");
		play.AddComponent<clic_bouton>();
		new GameObject("Bouton_Exit").AddComponent<clic_bouton>();
		// Defilement is a child of Bouton_Play, so it stops being active in the hierarchy, and
		// stops getting Start and Update, whenever Bouton_Play is hidden.
		Child(play, "Defilement").AddComponent<tempr>().scrip = question;

		Mii_Mob_Generator generateur = new GameObject("Generateur").AddComponent<Mii_Mob_Generator>();
		// Both figures are prefabs kept outside the scene. Copies made with Instantiate are new
		// objects, and those do enter the scene.
		generateur.Mii_Homme = Figure("Mii_Homme");
		generateur.Mii_Femme = Figure("Mii_Femme");
		generateur.mob = new GameObject("mob");
		generateur.mat_rouge = new Material { name = "mat_rouge" };
		generateur.mat_bleu = new Material { name = "mat_bleu" };
		generateur.mat_vert = new Material { name = "mat_vert" };
		generateur.mat_orange = new Material { name = "mat_orange" };
		generateur.mat_violet = new Material { name = "mat_violet" };
		generateur.mat_cyan = new Material { name = "mat_cyan" };
		generateur.mat_vertclair = new Material { name = "mat_vertclair" };
		generateur.mat_orangefonce = new Material { name = "mat_orangefonce" };

		// Its Start hides what the other Starts find, so it comes last, as the script execution
		// order sets it.
		cameras vues = new GameObject("Cameras").AddComponent<cameras>();
		vues.cam_princ = new GameObject("cam_princ").AddComponent<Camera>();
		vues.cam_start = new GameObject("cam_start").AddComponent<Camera>();
		vues.cam_start2 = new GameObject("cam_start2").AddComponent<Camera>();
		vues.cam_start2.enabled = false;
		vues.mat_noir = new Material { name = "mat_noir" };
	}

	public static void Run(float seconds)
	{
		// The bound is computed again on each pass, and the loop stops early once the game quits,
		// so frames that were asked for after a Quit never run.
		for (int n = 0; n < Math.Round(seconds / Frame) && !Engine.HasQuit; n++)
		{
			Engine.Frame(Frame);
		}
	}

	// A click comes before the frame in which it is taken; false if nothing of that name is on screen.
	public static bool Click(string name)
	{
		// OnMouseDown runs at once, outside any frame. The result only reports whether some
		// enabled behaviour on an active object of that name took the click.
		bool taken = Engine.Click(name);
		Run(Frame);
		return taken;
	}

	/// <summary>
	/// Describe lists enabled cameras first, then non-empty texts (newlines shown as " / "),
	/// pictures that have a texture, and clickable objects with their height. It ends with
	/// per-material counts for the wall screens and for the figures.
	/// </summary>
	public static string Describe()
	{
		List<string> lines = new List<string>();
		foreach (Camera camera in UnityEngine.Object.FindObjectsOfType<Camera>().Where(c => c.enabled))
		{
			lines.Add("camera: " + camera.name);
		}
		foreach (GUIText text in UnityEngine.Object.FindObjectsOfType<GUIText>().Where(t => t.enabled && !string.IsNullOrEmpty(t.text)))
		{
			lines.Add("text " + text.name + ": " + text.text.Replace("\n", " / "));
		}
		foreach (GUITexture picture in UnityEngine.Object.FindObjectsOfType<GUITexture>().Where(p => p.enabled && p.texture != null))
		{
			lines.Add("picture " + picture.name + ": " + picture.texture.name);
		}
		IEnumerable<Component> clickables = UnityEngine.Object.FindObjectsOfType<clic_bouton>().Concat<Component>(UnityEngine.Object.FindObjectsOfType<test>()).Concat(UnityEngine.Object.FindObjectsOfType<Press_Joker>());
		foreach (Component clickable in clickables)
		{
			// Six answer objects carry the click script, so each answer shows up twice, once as
			// its picture and once as its text.
			lines.Add("clickable " + clickable.name + " at height " + clickable.transform.position.y.ToString("0.00"));
		}
		Renderer[] renderers = UnityEngine.Object.FindObjectsOfType<Renderer>();
		lines.Add("screens: " + Tally(renderers.Where(r => r.name.StartsWith("Cube_"))));
		// Every renderer that is not a wall screen counts as a figure part, hair included. Prefab
		// parts are outside the scene and not counted.
		lines.Add("figures: " + Tally(renderers.Where(r => !r.name.StartsWith("Cube_"))));
		return string.Join("\n", lines);
	}

	private static string Tally(IEnumerable<Renderer> renderers)
	{
		// Groups renderers by material name and sorts the groups by name. For example, 97 blue
		// screens and 3 red ones read "mat_blue 97, red_light 3".
		return string.Join(", ", renderers.GroupBy(r => r.material.name).OrderBy(g => g.Key).Select(g => g.Key + " " + g.Count()));
	}

	private static GameObject Child(GameObject parent, string name)
	{
		GameObject child = new GameObject(name);
		// SetParent keeps the world place, which is the origin for a new object. A child made
		// under a parent that has already moved therefore gets the opposite of the parent's offset
		// as its local position.
		child.transform.SetParent(parent.transform);
		return child;
	}

	private static GameObject Text(GameObject owner)
	{
		owner.AddComponent<GUIText>();
		return owner;
	}

	private static GameObject Picture(GameObject owner, string texture)
	{
		owner.AddComponent<GUITexture>().texture = new Texture2D { name = texture };
		return owner;
	}

	// A prefab of a figure, kept off the scene; hair has its own material.
	private static GameObject Figure(string name)
	{
		// The three skin parts of a figure share one Material object, while the hair gets a
		// material of its own.
		GameObject figure = new GameObject(name);
		Material peau = new Material { name = "mat_peau" };
		foreach (string partie in new string[] { "Bras_G", "Cheveux", "Bras_D", "Corps" })
		{
			Child(figure, partie).AddComponent<Renderer>().material = partie == "Cheveux" ? new Material { name = "mat_cheveux" } : peau;
		}
		// Only the root is marked as out of the scene. Its parts drop out as well, because being
		// active in the hierarchy checks the whole parent chain.
		Engine.Prefab(figure);
		return figure;
	}
}

/*
 * Handles taps on the three answer buttons of a quiz played against a wall of screens. Start
 * resets the PlayerPrefs flags and loads the top three scores. OnMouseDown reads the Clic_Enable
 * flag and does one of two things. It can run an audience poll: Repartir_sondage tags each screen
 * with a vote, and the screens that voted for the tapped answer turn yellow for a while. Or it
 * checks the tapped answer against the stored reponse, and a wrong answer leads to Fin_de_partie.
 * State is shared with other scripts through PlayerPrefs keys, object names and tags.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

[System.Serializable]
public class test : MonoBehaviour
{
	public int question_numero = 0;
	public int proba = 0;
	public int eteint = 0;
	public GameObject Ecran_de_fin;
	public GameObject Ecran_de_bestscore;
	/// <summary>
	/// Top three scores, highest first, loaded from PlayerPrefs in Start and shifted in
	/// Fin_de_partie; being static, every instance of this component shares them.
	/// </summary>
	[System.NonSerialized]
	public static int best1 = 0;
	[System.NonSerialized]
	public static int best2 = 0;
	[System.NonSerialized]
	public static int best3 = 0;
	/// <summary>
	/// One answer marker per answer, indexed by choice minus one; its texture shows white while
	/// pending, green for the right answer, red for a wrong one, and yellow for the answer being
	/// polled.
	/// </summary>
	public GameObject valid1;
	public GameObject valid2;
	public GameObject valid3;
	public Texture2D valid_white;
	public Texture2D valid_green;
	public Texture2D valid_red;
	public Texture2D valid_yellow;
	public int x;
	public GameObject int1;
	public GameObject int2;
	public GameObject int3;
	public GameObject joker_s;
	public GameObject joker_t;
	public GameObject joker_p;
	public GameObject quest_t;
	public GameObject rep1;
	public GameObject rep2;
	public GameObject rep3;
	/// <summary>
	/// Screens that voted for the polled answer get mat_yellow; mat_blue puts every voting screen
	/// back afterwards.
	/// </summary>
	public Material mat_yellow;
	public Material mat_blue;

	// Per difficulty (index 0 = any other difficulty): thresholds r1/r2 when the
	// right answer is A, then B, then C.
	private static readonly int[][] seuils_sondage = new int[][]
	{
		new int[] { 35, 68, 33, 68, 33, 65 },
		new int[] { 90, 95, 5, 95, 5, 10 },
		new int[] { 80, 90, 10, 90, 10, 20 },
		new int[] { 70, 85, 15, 85, 15, 30 },
		new int[] { 75, 88, 13, 88, 13, 25 },
		new int[] { 60, 80, 20, 80, 20, 40 },
		new int[] { 55, 78, 23, 78, 23, 45 },
		new int[] { 50, 75, 25, 75, 25, 50 },
		new int[] { 45, 73, 28, 73, 28, 55 },
		new int[] { 40, 70, 30, 70, 30, 60 }
	};
	
	/// <summary>
	/// Best1 to Best3 default to 0 when absent, so a first run starts with three zero scores.
	/// </summary>
	public void Start()
	{
		PlayerPrefs.SetInt("Clic_Enable", 1);
		Ecran_de_fin = GameObject.Find("Screen de Fin");
		Ecran_de_bestscore = GameObject.Find("Best Scores");
		PlayerPrefs.SetInt("test", 0);
		best1 = PlayerPrefs.GetInt("Best1");
		best2 = PlayerPrefs.GetInt("Best2");
		best3 = PlayerPrefs.GetInt("Best3");
		PlayerPrefs.SetInt("Sametagjoker", 0);
	}
	
	/// <summary>
	/// The same script sits on each answer object, and the tapped object's name selects the choice;
	/// any other name ends the coroutine at once.
	/// </summary>
	public IEnumerator OnMouseDown()
	{
		string nom = gameObject.name;
		int choix;
		if (nom == "Reponse1" || nom == "intitule1")
		{
			choix = 1;
		}
		else if (nom == "Reponse2" || nom == "intitule2")
		{
			choix = 2;
		}
		else if (nom == "Reponse3" || nom == "intitule3")
		{
			choix = 3;
		}
		else
		{
			yield break;
		}

		GameObject[] valids = new GameObject[] { valid1, valid2, valid3 };
		GameObject[] reps = new GameObject[] { rep1, rep2, rep3 };
		GameObject[] ints = new GameObject[] { int1, int2, int3 };
		string[] lettres = new string[] { "A", "B", "C" };
		GameObject valid = valids[choix - 1];
		GameObject rep = reps[choix - 1];
		GameObject intitule = ints[choix - 1];

		// 2 means a poll is pending and 1 means answers are accepted. Any other value, including
		// the 0 set while a coroutine runs, makes the tap do nothing.
		int clic = PlayerPrefs.GetInt("Clic_Enable");
		if (clic == 2)
		{
			valid.SetActive(true);
			valid.GetComponent<GUITexture>().texture = valid_yellow;
			GameObject.Find("Poll_Text").GetComponent<GUIText>().text = "Voyons combien de personnes\nont choisi la réponse " + lettres[choix - 1];
			// This blocks further taps during the delays, until the end of the second wait.
			PlayerPrefs.SetInt("Clic_Enable", 0);
			yield return new WaitForSeconds(4f);
			PlayerPrefs.SetInt("Clic Trust", 1);
			valid.SetActive(false);
			// Start resets Sametagjoker to 0, so only the first poll after Start draws random
			// votes; later polls keep the tags already drawn.
			if (PlayerPrefs.GetInt("Sametagjoker") == 0)
			{
				PlayerPrefs.SetInt("Sametagjoker", 1);
				Repartir_sondage();
			}
			// Screens still tagged plain "Blue Screen" here all get the tag of the right answer,
			// so they count as votes for it.
			GameObject[] blue_screen = GameObject.FindGameObjectsWithTag("Blue Screen");
			for (int num = 0; num < blue_screen.Length; num++)
			{
				if (PlayerPrefs.GetInt("reponse") == 1)
				{
					blue_screen[num].tag = "Blue Screen r1";
				}
				else if (PlayerPrefs.GetInt("reponse") == 2)
				{
					blue_screen[num].tag = "Blue Screen r2";
				}
				else
				{
					blue_screen[num].tag = "Blue Screen r3";
				}
			}
			GameObject[] array1 = GameObject.FindGameObjectsWithTag("Blue Screen r1");
			GameObject[] array2 = GameObject.FindGameObjectsWithTag("Blue Screen r2");
			GameObject[] array3 = GameObject.FindGameObjectsWithTag("Blue Screen r3");
			// Each faux key holds the votes for a pair of answers, e.g. faux12 is the A votes plus
			// the B votes.
			PlayerPrefs.SetInt("faux12", array1.Length + array2.Length);
			PlayerPrefs.SetInt("faux23", array2.Length + array3.Length);
			PlayerPrefs.SetInt("faux13", array1.Length + array3.Length);
			Debug.Log(PlayerPrefs.GetInt("Clic Trust"));
			Debug.Log(array1.Length);
			Debug.Log(array2.Length);
			Debug.Log(array3.Length);
			Debug.Log(PlayerPrefs.GetInt("faux12"));
			Debug.Log(PlayerPrefs.GetInt("faux23"));
			Debug.Log(PlayerPrefs.GetInt("faux13"));
			GameObject[][] votes = new GameObject[][] { array1, array2, array3 };
			GameObject[] choisis = votes[choix - 1];
			for (int num = 0; num < choisis.Length; num++)
			{
				choisis[num].GetComponent<Renderer>().material = mat_yellow;
				choisis[num].tag = "Yellow Screen";
				// Example: 12 yellow screens and nb_eteint 30 give "12 personnes sur 70". The text
				// is written inside the loop, so with no votes for this answer it keeps its
				// previous content.
				GameObject.Find("Trust_Text").GetComponent<GUIText>().text = choisis.Length + " personnes sur " + (100 - GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint).ToString() + "\nont choisi la réponse " + lettres[choix - 1];
			}
			quest_t.SetActive(false);
			rep.GetComponent<GUITexture>().enabled = false;
			intitule.SetActive(false);
			for (int num = 0; num < reps.Length; num++)
			{
				if (num != choix - 1)
				{
					reps[num].SetActive(false);
				}
			}
			GameObject.Find("Question").GetComponent<GUITexture>().enabled = false;
			GameObject.Find("Poll_Text").GetComponent<GUIText>().text = string.Empty;
			yield return new WaitForSeconds(4f);
			PlayerPrefs.SetInt("Clic_Enable", 1);
			rep.SetActive(true);
			// These arrays were collected before the yellow retagging, so this restores each
			// screen's original vote tag as well as its blue material.
			for (int num = 0; num < array1.Length; num++)
			{
				array1[num].GetComponent<Renderer>().material = mat_blue;
				array1[num].tag = "Blue Screen r1";
			}
			for (int num = 0; num < array2.Length; num++)
			{
				array2[num].GetComponent<Renderer>().material = mat_blue;
				array2[num].tag = "Blue Screen r2";
			}
			for (int num = 0; num < array3.Length; num++)
			{
				array3[num].GetComponent<Renderer>().material = mat_blue;
				array3[num].tag = "Blue Screen r3";
			}
			joker_p.SetActive(false);
			GameObject.Find("Trust_Text").GetComponent<GUIText>().text = string.Empty;
			quest_t.SetActive(true);
			rep.GetComponent<GUITexture>().enabled = true;
			intitule.SetActive(true);
			for (int num = 0; num < reps.Length; num++)
			{
				if (num != choix - 1)
				{
					reps[num].SetActive(true);
				}
			}
			GameObject.Find("Question").GetComponent<GUITexture>().enabled = true;
		}
		else if (clic == 1)
		{
			PlayerPrefs.SetInt("Clic_Enable", 0);
			valid.SetActive(true);
			valid.GetComponent<GUITexture>().texture = valid_white;
			yield return new WaitForSeconds(4f);
			// Read only after the 4-second suspense, so reponse is whatever the key holds at that
			// moment.
			int reponse = PlayerPrefs.GetInt("reponse");
			if (reponse == choix)
			{
				valid.GetComponent<GUITexture>().texture = valid_green;
				yield return new WaitForSeconds(2f);
				valid1.SetActive(false);
				valid2.SetActive(false);
				valid3.SetActive(false);
				PlayerPrefs.SetInt("MobScreen", 1);
				// The question object is deactivated here, and later GameObject.Find calls for
				// "Question" only see it again if something reactivates it; Clic_Enable stays 0 on
				// this path.
				GameObject.Find("Question").SetActive(false);
				GameObject.Find("Son d'ambiance").GetComponent<AudioSource>().volume = 0.01f;
			}
			else
			{
				valid.GetComponent<GUITexture>().texture = valid_red;
				GameObject bonne;
				// Here reponse differs from choix, so these branches mark the right answer: choix
				// 1 with reponse 3 lights valid3. The last branch runs only when choix is 3 and
				// reponse is neither 1 nor 2.
				if (choix != 1 && reponse == 1)
				{
					bonne = valid1;
				}
				else if (choix != 2 && reponse == 2)
				{
					bonne = valid2;
				}
				else if (choix != 3)
				{
					bonne = valid3;
				}
				else
				{
					bonne = valid2;
				}
				bonne.SetActive(true);
				bonne.GetComponent<GUITexture>().texture = valid_green;
				yield return new WaitForSeconds(2f);
				Fin_de_partie();
			}
		}
	}

	private void Repartir_sondage()
	{
		int difficulte = PlayerPrefs.GetInt("Current Difficulty");
		int reponse = PlayerPrefs.GetInt("reponse");
		// Difficulty values outside 1 to 9 use row 0. Reponse 1 uses the first pair, 2 the second,
		// and any other value the third.
		int[] seuils = seuils_sondage[(difficulte >= 1 && difficulte <= 9) ? difficulte : 0];
		int colonne = reponse == 1 ? 0 : (reponse == 2 ? 2 : 4);
		GameObject[] blue_screen = GameObject.FindGameObjectsWithTag("Blue Screen");
		for (int num = 0; num < blue_screen.Length; num++)
		{
			// Range's int maximum is exclusive, so draws run 1 to 100. Example: difficulty 1 with
			// reponse 1 gives thresholds 90 and 95, so a draw of 1–90 votes A, 91–95 votes B, and
			// 96–100 votes C.
			int tirage = Random.Range(1, 101);
			if (tirage <= seuils[colonne])
			{
				blue_screen[num].tag = "Blue Screen r1";
			}
			else if (tirage <= seuils[colonne + 1])
			{
				blue_screen[num].tag = "Blue Screen r2";
			}
			else
			{
				blue_screen[num].tag = "Blue Screen r3";
			}
		}
	}

	private void Fin_de_partie()
	{
		GameObject.Find("Son d'ambiance").GetComponent<AudioSource>().volume = 0.01f;
		Ecran_de_fin.SetActive(true);
		Ecran_de_bestscore.SetActive(false);
		// The winnings are the Mur component's nb_eteint read in thousands: 42 displays "42 000
		// €".
		int score = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint;
		if (score == 0)
		{
			GameObject.Find("guiscore").GetComponent<GUIText>().text = "0 €";
		}
		else
		{
			GameObject.Find("guiscore").GetComponent<GUIText>().text = score.ToString() + " 000 €";
		}
		GameObject.Find("Question").SetActive(false);
		PlayerPrefs.SetInt("test", 1);
		// New scores are checked against the stored values and must be strictly greater to enter.
		// Example: bests 50, 30, 10 and a score of 40 become 50, 40, 30. A tie with an existing
		// score changes nothing.
		if (PlayerPrefs.GetInt("Best1") < score)
		{
			best3 = best2;
			best2 = best1;
			best1 = score;
		}
		else if (PlayerPrefs.GetInt("Best2") < score)
		{
			best3 = best2;
			best2 = score;
		}
		else if (PlayerPrefs.GetInt("Best3") < score)
		{
			best3 = score;
		}
		PlayerPrefs.SetInt("Best1", best1);
		PlayerPrefs.SetInt("Best2", best2);
		PlayerPrefs.SetInt("Best3", best3);
	}
	
	public void Update()
	{
	}
	
	public void Main()
	{
	}
}

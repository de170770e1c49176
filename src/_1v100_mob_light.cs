/*
 * Runs the elimination phase of a round. While the PlayerPrefs key MobScreen is 1, Update lights
 * randomly picked Cube_ objects red one at a time, with a bip, until i reaches nb_faux. The hey
 * coroutine then switches the red cubes off, adds the round's count to nb_eteint and restarts the
 * Question object. State is shared with other scripts mostly through PlayerPrefs keys such as
 * MobScreen, Clic Trust, reponse and test. When nb_eteint reaches 100, it shows the end screen and
 * updates the three stored best scores.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class _1v100_mob_light : MonoBehaviour
{
	public Material red_light;

	public Material off_screen;

	/// <summary>
	/// Index of the cube picked: 2 plus a multiple of 4, from 6 to 402.
	/// </summary>
	public int x;

	/// <summary>
	/// Cubes lit in the current round; hey adds it to nb_eteint and resets it to 0.
	/// </summary>
	public int i;

	public string @string;

	/// <summary>
	/// Seconds since the last cube was lit; a new one is picked only once this exceeds intervalle.
	/// </summary>
	public float minuteur;

	/// <summary>
	/// Seconds since MobScreen became 1; no cube is lit during the first 1.5 seconds.
	/// </summary>
	public float minuteur_elim;

	public float intervalle;

	public int nb_faux;

	/// <summary>
	/// Running total across rounds; the game ends when it reaches 100.
	/// </summary>
	public int nb_eteint;

	public object question_numero;

	public GameObject elim_screen;

	public int test;

	public int test2;

	/// <summary>
	/// Offset added to the target count: -4 to 1 for the first round and 2 to 6 afterwards, because
	/// Range with ints excludes the upper bound.
	/// </summary>
	public int random;

	private GameObject question;

	public AudioSource bip;

	/// <summary>
	/// Set to 1 once hey has been started for this round, so it starts only once; cleared when
	/// MobScreen returns to 0.
	/// </summary>
	public int ii;

	public GameObject Ecran_de_fin;

	public GameObject Ecran_de_bestscore;

	/// <summary>
	/// Top three scores, loaded in Start and written back by hey; a missing key reads as 0.
	/// </summary>
	[NonSerialized]
	public static int best1;

	[NonSerialized]
	public static int best2;

	[NonSerialized]
	public static int best3;

	public virtual void Start()
	{
		best1 = PlayerPrefs.GetInt("Best1");
		best2 = PlayerPrefs.GetInt("Best2");
		best3 = PlayerPrefs.GetInt("Best3");
		// The pause between lights is 0.1 to 0.9 seconds.
		intervalle = UnityEngine.Random.Range(1, 10);
		intervalle /= 10;
		question = GameObject.Find("Question");
		random = UnityEngine.Random.Range(-4, 2);
		// Found before being deactivated, because GameObject.Find does not return inactive
		// objects; Update reuses this reference to show it again.
		elim_screen = GameObject.Find("Elimination gui");
		elim_screen.SetActive(false);
		Ecran_de_fin = GameObject.Find("Screen de Fin");
		Ecran_de_bestscore = GameObject.Find("Best Scores");
	}

	public virtual void Update()
	{
		// The target shrinks with the square of what remains: with difficulty 2 and nb_eteint 0,
		// test is 2*100*100 = 20000, so 20 plus random is stored.
		test = PlayerPrefs.GetInt("Current Difficulty") * (100 - nb_eteint) * (100 - nb_eteint);
		PlayerPrefs.SetInt("test", test / 1000 + random);
		if (PlayerPrefs.GetInt("Clic Trust") == 1)
		{
			if (PlayerPrefs.GetInt("reponse") == 1)
			{
				nb_faux = PlayerPrefs.GetInt("faux23");
			}
			else if (PlayerPrefs.GetInt("reponse") == 2)
			{
				nb_faux = PlayerPrefs.GetInt("faux13");
			}
			else if (PlayerPrefs.GetInt("reponse") == 3)
			{
				nb_faux = PlayerPrefs.GetInt("faux12");
			}
		}
		else
		{
			// Reads back the value written two lines above in the same frame.
			nb_faux = PlayerPrefs.GetInt("test");
		}
		minuteur += Time.deltaTime;
		if (i < nb_faux && PlayerPrefs.GetInt("MobScreen") == 1)
		{
			UnityEngine.Debug.Log(i);
			UnityEngine.Debug.Log(nb_faux);
			minuteur_elim += Time.deltaTime;
			if (minuteur_elim >= 1.5f && minuteur > intervalle)
			{
				// Range(1, 101) yields 1 to 100, so x runs 6, 10, ..., 402.
				x = 2 + UnityEngine.Random.Range(1, 101) * 4;
				// Pads the number to three digits: 6 becomes Cube_006, 42 becomes Cube_042.
				if (x < 10)
				{
					@string = "Cube_00" + x;
				}
				else if (x < 100)
				{
					@string = "Cube_0" + x;
				}
				else
				{
					@string = "Cube_" + x;
				}
				if (PlayerPrefs.GetInt("Clic Trust") == 1)
				{
					// A cube is eligible only if its tag does not carry the chosen answer number;
					// otherwise i-- cancels the i++ below and another pick is tried on the next
					// frame.
					bool allume = false;
					if (PlayerPrefs.GetInt("reponse") == 1)
					{
						if (GameObject.Find(@string).tag == "Blue Screen r2" || GameObject.Find(@string).tag == "Blue Screen r3" || GameObject.Find(@string).tag == "Blue Screen")
						{
							GameObject.Find(@string).GetComponent<Renderer>().material = red_light;
							GameObject.Find(@string).tag = "Red Screen";
							minuteur = 0f;
							intervalle = UnityEngine.Random.Range(1, 10);
							intervalle /= 10;
							bip.Play();
							allume = true;
						}
					}
					else if (PlayerPrefs.GetInt("reponse") == 2)
					{
						if (GameObject.Find(@string).tag == "Blue Screen r1" || GameObject.Find(@string).tag == "Blue Screen r3" || GameObject.Find(@string).tag == "Blue Screen")
						{
							GameObject.Find(@string).GetComponent<Renderer>().material = red_light;
							GameObject.Find(@string).tag = "Red Screen";
							minuteur = 0f;
							intervalle = UnityEngine.Random.Range(1, 10);
							intervalle /= 10;
							bip.Play();
							allume = true;
						}
					}
					else if (PlayerPrefs.GetInt("reponse") == 3 && (GameObject.Find(@string).tag == "Blue Screen r1" || GameObject.Find(@string).tag == "Blue Screen r2" || GameObject.Find(@string).tag == "Blue Screen"))
					{
						GameObject.Find(@string).GetComponent<Renderer>().material = red_light;
						GameObject.Find(@string).tag = "Red Screen";
						minuteur = 0f;
						intervalle = UnityEngine.Random.Range(1, 10);
						intervalle /= 10;
						bip.Play();
						allume = true;
					}
					if (!allume)
					{
						i--;
					}
				}
				else if (GameObject.Find(@string).GetComponent<Renderer>().sharedMaterial == red_light || GameObject.Find(@string).GetComponent<Renderer>().sharedMaterial == off_screen)
				{
					// An already lit or off cube does not count; setting minuteur just under
					// intervalle lets the next frame retry without a full pause.
					i--;
					minuteur = intervalle - 0.01f;
				}
				else
				{
					GameObject.Find(@string).GetComponent<Renderer>().material = red_light;
					GameObject.Find(@string).tag = "Red Screen";
					minuteur = 0f;
					intervalle = UnityEngine.Random.Range(1, 10);
					intervalle /= 10;
					bip.Play();
				}
				i++;
				// Ends the round early once all 100 have been eliminated, whatever nb_faux says; ii keeps the
				// later frames of the round from ending it again.
				if (nb_eteint + i == 100 && ii == 0)
				{
					StartCoroutine(hey());
				}
			}
		}
		else if (i == nb_faux && ii == 0)
		{
			// Runs once the round's target is met; ii keeps hey from being started again.
			StartCoroutine(hey());
		}
		if (PlayerPrefs.GetInt("MobScreen") == 1)
		{
			elim_screen.SetActive(true);
			GameObject.Find("People nb").GetComponent<GUIText>().text = (nb_eteint + i).ToString();
			GameObject.Find("money text").GetComponent<GUIText>().text = (nb_eteint + i).ToString() + " 000 €";
		}
		if (PlayerPrefs.GetInt("MobScreen") == 0)
		{
			elim_screen.SetActive(false);
			// Leaving the elimination screen re-arms ii and the 1.5 second delay for the next
			// round.
			ii = 0;
			minuteur_elim = 0f;
		}
	}

	public virtual IEnumerator hey()
	{
		ii = 1;
		// The red cubes stay visible for three seconds before being switched off.
		yield return new WaitForSeconds(3f);
		GameObject[] screen_down = GameObject.FindGameObjectsWithTag("Red Screen");
		for (int y = 0; y < screen_down.Length; y++)
		{
			screen_down[y].GetComponent<Renderer>().material = off_screen;
			// After retagging, these cubes are no longer returned by the Red Screen search.
			screen_down[y].tag = "Black Screen";
		}
		PlayerPrefs.SetInt("Clic Trust", 0);
		PlayerPrefs.SetInt("Sametagjoker", 0);
		nb_eteint += i;
		if (nb_eteint == 100)
		{
			GameObject.Find("Son d'ambiance").GetComponent<AudioSource>().volume = 0.01f;
			Ecran_de_fin.SetActive(true);
			Ecran_de_bestscore.SetActive(false);
			elim_screen.SetActive(false);
			if (GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint == 0)
			{
				GameObject.Find("guiscore").GetComponent<GUIText>().text = "0 €";
			}
			else
			{
				GameObject.Find("guiscore").GetComponent<GUIText>().text = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint.ToString() + " 000 €";
			}
			PlayerPrefs.SetInt("test", 1);
			// Inserts the score into the top three and shifts lower entries down: bests of 50, 30
			// and 10 with a score of 40 become 50, 40 and 30.
			if (PlayerPrefs.GetInt("Best1") < GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint)
			{
				best3 = best2;
				best2 = best1;
				best1 = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint;
			}
			else if (PlayerPrefs.GetInt("Best2") < GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint)
			{
				best3 = best2;
				best2 = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint;
			}
			else if (PlayerPrefs.GetInt("Best3") < GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint)
			{
				best3 = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint;
			}
			PlayerPrefs.SetInt("Best1", best1);
			PlayerPrefs.SetInt("Best2", best2);
			PlayerPrefs.SetInt("Best3", best3);
		}
		i = 0;
		random = UnityEngine.Random.Range(2, 7);
		question.SetActive(true);
		// Calls Start directly to set up the next question, because reactivating an object does
		// not run Start again.
		GameObject.Find("Question").GetComponent<Questions>().Start();
		// Clearing MobScreen stops the lighting loop, and the next Update hides the elimination
		// screen.
		PlayerPrefs.SetInt("MobScreen", 0);
		PlayerPrefs.SetInt("Clic_Enable", 1);
		GameObject.Find("Son d'ambiance").GetComponent<AudioSource>().volume = 0.05f;
	}

	public virtual void Main()
	{
	}
}

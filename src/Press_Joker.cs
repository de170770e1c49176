/*
 * Handles clicks on three jokers, choosing the branch by the clicked object's name, and works with
 * the rest of the game through PlayerPrefs keys, scene tags and objects found by name. Start
 * copies the count of switched-off screens from "Mur" and clears the joker flags. The switch joker
 * loads a new question and returns every screen to the no-vote state. The trust joker gives each
 * blue screen a random vote, with odds set by difficulty and the correct answer, highlights the
 * largest group for six seconds, then restores the screens and the question. The poll joker only
 * puts clicking into mode 2.
 */
using System;
using System.Collections;
using UnityEngine;

[Serializable]
public class Press_Joker : MonoBehaviour
{
	public Material mat_yellow;

	public Material mat_blue;

	public int x;

	/// <summary>
	/// Holds a copy of nb_eteint taken at Start only; the trust text later reads the live value
	/// from the wall instead of this field.
	/// </summary>
	public int people_countdown;

	public int random;

	public int random2;

	public string @string;

	public GameObject joker_s;

	public GameObject joker_t;

	public GameObject joker_p;

	public GameObject quest_t;

	public GameObject rep1;

	public GameObject rep2;

	public GameObject rep3;

	public int i;

	public virtual void Start()
	{
		people_countdown = GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint;
		// Both draws lie between a quarter and half of the screens still lit, with the upper bound
		// excluded. With 20 switched off, (100-20)/4 = 20 and 80/2 = 40, so each value falls in
		// 20..39. With 97 or more switched off, the lower bound is 0 and the draw is 0.
		random = UnityEngine.Random.Range((100 - people_countdown) / 4, (100 - people_countdown) / 2);
		random2 = UnityEngine.Random.Range((100 - people_countdown) / 4, (100 - people_countdown) / 2);
		// Sametagjoker 0 makes the first trust click of the question draw a fresh set of votes.
		PlayerPrefs.SetInt("Clic Trust", 0);
		PlayerPrefs.SetInt("Clic Poll", 0);
		PlayerPrefs.SetInt("Sametagjoker", 0);
	}

	public virtual IEnumerator OnMouseDown()
	{
		// These locals hide the fields i and x, so the loops here never change the public fields.
		int i = 0;
		int x = 0;
		// Each branch matches either of two object names, and the comparisons are exact and
		// case-sensitive.
		@string = name;
		if (@string == "Joker_Switch" || @string == "Change Question")
		{
			// Clic_Enable 1 is the idle state. It is 0 while the trust result is shown and 2 after
			// the poll joker, and in both of those states the switch does nothing.
			if (PlayerPrefs.GetInt("Clic_Enable") == 1)
			{
				// Calls Start on the Questions component to load a new question. Any jokers still
				// shown then move up 0.18 along their local y to close the gap, and nothing moves
				// if both are already gone.
				GameObject.Find("Question").GetComponent<Questions>().Start();
				joker_s.SetActive(false);
				if (joker_t.activeSelf == true && joker_p.activeSelf == true)
				{
					joker_t.transform.Translate(new Vector3(0f, 0.18f, 0f));
					joker_p.transform.Translate(new Vector3(0f, 0.18f, 0f));
				}
				else if (!joker_t.activeSelf && joker_p.activeSelf == true)
				{
					joker_p.transform.Translate(new Vector3(0f, 0.18f, 0f));
				}
				else if (joker_t.activeSelf == true && !joker_p.activeSelf)
				{
					joker_t.transform.Translate(new Vector3(0f, 0.18f, 0f));
				}
				// Clearing Sametagjoker and turning every vote tag back into "Blue Screen" makes
				// the next trust click draw new votes for the new question.
				PlayerPrefs.SetInt("Sametagjoker", 0);
				GameObject[] screens_r1 = GameObject.FindGameObjectsWithTag("Blue Screen r1");
				GameObject[] screens_r2 = GameObject.FindGameObjectsWithTag("Blue Screen r2");
				GameObject[] screens_r3 = GameObject.FindGameObjectsWithTag("Blue Screen r3");
				i = 0;
				while (i < screens_r1.Length)
				{
					screens_r1[i].tag = "Blue Screen";
					i++;
				}
				i = 0;
				while (i < screens_r2.Length)
				{
					screens_r2[i].tag = "Blue Screen";
					i++;
				}
				i = 0;
				while (i < screens_r3.Length)
				{
					screens_r3[i].tag = "Blue Screen";
					i++;
				}
			}
		}
		else if (@string == "Joker_Trust" || @string == "Trust")
		{
			// Skipped when answering is not enabled, as during poll mode or a reveal.
			if (PlayerPrefs.GetInt("Clic_Enable") != 1)
			{
				yield break;
			}
			// Votes are drawn once per question. Sametagjoker stays 1 until the switch joker
			// clears it, so later clicks skip straight to the counting below.
			if (PlayerPrefs.GetInt("Sametagjoker") == 0)
			{
				PlayerPrefs.SetInt("Sametagjoker", 1);
				GameObject[] array8 = GameObject.FindGameObjectsWithTag("Blue Screen");
				i = 0;
				while (i < array8.Length)
				{
					// With int bounds 101 is excluded, so x runs 1..100 and each threshold is a
					// percentage. At difficulty 1 with answer A, 1..90 votes A, 91..95 B and
					// 96..100 C. The correct answer's share is 90, 80, 70, 75, 60, 55, 50, 45 and
					// 40 percent for difficulties 1 to 9, and 35 otherwise. The rest is split
					// roughly evenly between the two wrong answers.
					x = UnityEngine.Random.Range(1, 101);
					if (PlayerPrefs.GetInt("Current Difficulty") == 1)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 90)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 95)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 5)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 95)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 5)
						{
							// Any reponse other than 1 or 2 counts as answer C here: 1..5 votes A,
							// 6..10 votes B, and the other 90 vote C.
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 10)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 2)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 80)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 90)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 10)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 90)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 10)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 20)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 3)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 70)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 85)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 15)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 85)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 15)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 30)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 4)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 75)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 88)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 13)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 88)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 13)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 25)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 5)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 60)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 80)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 20)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 80)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 20)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 40)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 6)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 55)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 78)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 23)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 78)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 23)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 45)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 7)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 50)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 75)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 25)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 75)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 25)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 50)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 8)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 45)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 73)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 28)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 73)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 28)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 55)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("Current Difficulty") == 9)
					{
						if (PlayerPrefs.GetInt("reponse") == 1)
						{
							if (x <= 40)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 70)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (PlayerPrefs.GetInt("reponse") == 2)
						{
							if (x <= 30)
							{
								array8[i].tag = "Blue Screen r1";
							}
							else if (x <= 70)
							{
								array8[i].tag = "Blue Screen r2";
							}
							else
							{
								array8[i].tag = "Blue Screen r3";
							}
						}
						else if (x <= 30)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 60)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("reponse") == 1)
					{
						// Difficulties outside 1..9 fall through to this last set of bands,
						// including 0, which GetInt returns when the key was never saved.
						if (x <= 35)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 68)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (PlayerPrefs.GetInt("reponse") == 2)
					{
						if (x <= 33)
						{
							array8[i].tag = "Blue Screen r1";
						}
						else if (x <= 68)
						{
							array8[i].tag = "Blue Screen r2";
						}
						else
						{
							array8[i].tag = "Blue Screen r3";
						}
					}
					else if (x <= 33)
					{
						array8[i].tag = "Blue Screen r1";
					}
					else if (x <= 65)
					{
						array8[i].tag = "Blue Screen r2";
					}
					else
					{
						array8[i].tag = "Blue Screen r3";
					}
					i++;
				}
			}
			// Any screen still plain "Blue Screen" counts as a vote for the correct answer. A
			// fresh draw leaves none, since every band tags its screen. On later clicks these are
			// the screens the reveal below turned plain blue because their group matched the
			// answer.
			GameObject[] screens_blue = GameObject.FindGameObjectsWithTag("Blue Screen");
			i = 0;
			while (i < screens_blue.Length)
			{
				if (PlayerPrefs.GetInt("reponse") == 1)
				{
					screens_blue[i].tag = "Blue Screen r1";
				}
				else if (PlayerPrefs.GetInt("reponse") == 2)
				{
					screens_blue[i].tag = "Blue Screen r2";
				}
				else
				{
					screens_blue[i].tag = "Blue Screen r3";
				}
				i++;
			}
			GameObject[] screens_r1 = GameObject.FindGameObjectsWithTag("Blue Screen r1");
			GameObject[] screens_r2 = GameObject.FindGameObjectsWithTag("Blue Screen r2");
			GameObject[] screens_r3 = GameObject.FindGameObjectsWithTag("Blue Screen r3");
			// Stores the size of each pair of groups; for example, 50 A, 10 B and 20 C give faux12
			// 60, faux23 30 and faux13 70.
			PlayerPrefs.SetInt("faux12", screens_r1.Length + screens_r2.Length);
			PlayerPrefs.SetInt("faux23", screens_r2.Length + screens_r3.Length);
			PlayerPrefs.SetInt("faux13", screens_r1.Length + screens_r3.Length);
			// Ties go to the earlier answer: 30 A, 30 B, 20 C highlights A, while 20 A, 30 B, 30 C
			// highlights B. The text is rewritten with the same value on every pass, so an empty
			// winning group leaves Trust_Text unchanged.
			if (screens_r1.Length >= screens_r2.Length && screens_r1.Length >= screens_r3.Length)
			{
				i = 0;
				while (i < screens_r1.Length)
				{
					screens_r1[i].tag = "Yellow Screen";
					GameObject.Find("Trust_Text").GetComponent<GUIText>().text = "La majorité du mur\na choisi la réponse A\n" + screens_r1.Length + "/" + (100 - GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint);
					screens_r1[i].GetComponent<Renderer>().material = mat_yellow;
					i++;
				}
			}
			else if (screens_r2.Length >= screens_r1.Length && screens_r2.Length >= screens_r3.Length)
			{
				i = 0;
				while (i < screens_r2.Length)
				{
					screens_r2[i].tag = "Yellow Screen";
					GameObject.Find("Trust_Text").GetComponent<GUIText>().text = "La majorité du mur\na choisi la réponse B\n" + screens_r2.Length + "/" + (100 - GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint);
					screens_r2[i].GetComponent<Renderer>().material = mat_yellow;
					i++;
				}
			}
			else
			{
				i = 0;
				while (i < screens_r3.Length)
				{
					screens_r3[i].tag = "Yellow Screen";
					GameObject.Find("Trust_Text").GetComponent<GUIText>().text = "La majorité du mur\na choisi la réponse C\n" + screens_r3.Length + "/" + (100 - GameObject.Find("Mur").GetComponent<_1v100_mob_light>().nb_eteint);
					screens_r3[i].GetComponent<Renderer>().material = mat_yellow;
					i++;
				}
			}
			quest_t.SetActive(false);
			rep1.SetActive(false);
			rep2.SetActive(false);
			rep3.SetActive(false);
			// Clic_Enable 0 blocks the other jokers while the result is shown. The question
			// texture and answer objects stay hidden through the six-second wait.
			PlayerPrefs.SetInt("Clic Trust", 1);
			PlayerPrefs.SetInt("Clic_Enable", 0);
			GameObject.Find("Question").GetComponent<GUITexture>().enabled = false;
			// The group arrays are not searched again after the wait, so their lengths are
			// unchanged and the branch chosen below matches the one above.
			yield return new WaitForSeconds(6);
			GameObject[] screens = GameObject.FindGameObjectsWithTag("Yellow Screen");
			if (screens_r1.Length >= screens_r2.Length && screens_r1.Length >= screens_r3.Length)
			{
				i = 0;
				while (i < screens_r1.Length)
				{
					screens_r1[i].GetComponent<Renderer>().material = mat_blue;
					// A winning group that matches the answer goes back to plain "Blue Screen",
					// which the counting pass turns into that answer's vote on a later click. A
					// wrong winning group keeps its vote tag.
					if (PlayerPrefs.GetInt("reponse") == 1)
					{
						screens_r1[i].tag = "Blue Screen";
					}
					else
					{
						screens_r1[i].tag = "Blue Screen r1";
					}
					i++;
				}
			}
			else if (screens_r2.Length >= screens_r1.Length && screens_r2.Length >= screens_r3.Length)
			{
				i = 0;
				while (i < screens_r2.Length)
				{
					screens_r2[i].GetComponent<Renderer>().material = mat_blue;
					if (PlayerPrefs.GetInt("reponse") == 2)
					{
						screens_r2[i].tag = "Blue Screen";
					}
					else
					{
						screens_r2[i].tag = "Blue Screen r2";
					}
					i++;
				}
			}
			else
			{
				i = 0;
				while (i < screens_r3.Length)
				{
					screens_r3[i].GetComponent<Renderer>().material = mat_blue;
					if (PlayerPrefs.GetInt("reponse") == 3)
					{
						screens_r3[i].tag = "Blue Screen";
					}
					else
					{
						screens_r3[i].tag = "Blue Screen r3";
					}
					i++;
				}
			}
			// The trust joker is used up; if the poll joker remains, it moves up 0.18 to take the
			// freed place.
			joker_t.SetActive(false);
			GameObject.Find("Trust_Text").GetComponent<GUIText>().text = string.Empty;
			quest_t.SetActive(true);
			rep1.SetActive(true);
			rep2.SetActive(true);
			rep3.SetActive(true);
			GameObject.Find("Question").GetComponent<GUITexture>().enabled = true;
			PlayerPrefs.SetInt("Clic_Enable", 1);
			if (joker_p.activeSelf == true)
			{
				joker_p.transform.Translate(new Vector3(0f, 0.18f, 0f));
			}
		}
		else if (@string == "Joker_Poll" || @string == "Poll")
		{
			if (PlayerPrefs.GetInt("Clic_Enable") == 1)
			{
				// The branch ends after the prompt and the mode change; choosing which answer to
				// sample is not handled in this method.
				GameObject.Find("Poll_Text").GetComponent<GUIText>().text = "Choississez la réponse que vous voulez sonder";
				PlayerPrefs.SetInt("Clic_Enable", 2);
			}
		}
	}

	public virtual void Update()
	{
	}
}

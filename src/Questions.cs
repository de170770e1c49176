using System;
using UnityEngine;

/// <summary>
/// Loads a question on the "Question" object: its text and three answers on screen, the right answer
/// in "reponse" (1..3) and its difficulty in "Current Difficulty" (1..9). Calling Start again loads
/// another one.
/// </summary>
[Serializable]
public class Questions : MonoBehaviour
{
	public GameObject quest_t;

	public GameObject int1;

	public GameObject int2;

	public GameObject int3;

	// Each row: the question, answers A, B and C, the right answer (1..3) and the difficulty (1..9).
	private static readonly object[][] liste = new object[][]
	{
		new object[] { "Combien de pattes a une araignée ?", "6", "8", "10", 2, 1 },
		new object[] { "Quelle est la capitale de l'Italie ?", "Rome", "Milan", "Naples", 1, 1 },
		new object[] { "Quelle couleur donnent le bleu et le jaune mélangés ?", "Violet", "Orange", "Vert", 3, 2 },
		new object[] { "Combien de jours compte une année bissextile ?", "365", "366", "364", 2, 2 },
		new object[] { "Quel est le plus grand océan du monde ?", "Pacifique", "Atlantique", "Indien", 1, 3 },
		new object[] { "Qui a peint la Joconde ?", "Michel-Ange", "Raphaël", "Léonard de Vinci", 3, 3 },
		new object[] { "Quel est le symbole chimique de l'or ?", "Ag", "Au", "Or", 2, 4 },
		new object[] { "En quelle année a eu lieu la prise de la Bastille ?", "1789", "1792", "1815", 1, 5 },
		new object[] { "Quelle est la capitale de l'Australie ?", "Sydney", "Melbourne", "Canberra", 3, 6 },
		new object[] { "Combien d'os compte le squelette d'un adulte ?", "186", "206", "226", 2, 7 },
		new object[] { "Quelle planète a la plus longue journée ?", "Vénus", "Mercure", "Mars", 1, 8 },
		new object[] { "Quel est le plus petit pays du monde ?", "Monaco", "Nauru", "Vatican", 3, 8 },
		new object[] { "Quel élément a pour numéro atomique 74 ?", "Tungstène", "Plomb", "Platine", 1, 9 }
	};

	public virtual void Start()
	{
		GUIText texte = quest_t.GetComponent<GUIText>();
		// Draws again until the question differs from the one on screen.
		object[] question = liste[UnityEngine.Random.Range(0, liste.Length)];
		while ((string)question[0] == texte.text)
		{
			question = liste[UnityEngine.Random.Range(0, liste.Length)];
		}
		texte.text = (string)question[0];
		int1.GetComponent<GUIText>().text = (string)question[1];
		int2.GetComponent<GUIText>().text = (string)question[2];
		int3.GetComponent<GUIText>().text = (string)question[3];
		PlayerPrefs.SetInt("reponse", (int)question[4]);
		PlayerPrefs.SetInt("Current Difficulty", (int)question[5]);
	}
}

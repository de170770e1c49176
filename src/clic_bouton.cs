/*
 * Handles the title menu. Clicking Play hides both buttons and sets the Jeu Start key that cameras
 * polls, and Exit quits. Start clears the key first.
 */
using System;
using UnityEngine;

[Serializable]
public class clic_bouton : MonoBehaviour
{
	public virtual void Start()
	{
		PlayerPrefs.SetInt("Jeu Start", 0);
	}

	public virtual void OnMouseDown()
	{
		switch (name)
		{
		case "Bouton_Play":
		case "Jouer":
			GameObject.Find("Bouton_Play").SetActive(false);
			GameObject.Find("Bouton_Exit").SetActive(false);
			PlayerPrefs.SetInt("Jeu Start", 1);
			break;
		case "Bouton_Exit":
		case "Quitter":
			Application.Quit();
			break;
		}
	}

	public virtual void Update()
	{
	}

	public virtual void Main()
	{
	}
}

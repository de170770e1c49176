/*
 * Switches from the title view to play. Start enables the start camera and hides the question,
 * black screen, end screen and jokers, keeping references because inactive objects can't be found
 * later. Update polls Jeu Start, which clic_bouton sets; on 1 it shows them under the main camera,
 * then clears the key.
 */
using System;
using UnityEngine;

[Serializable]
public class cameras : MonoBehaviour
{
	public Camera cam_princ;

	public Camera cam_start;

	public Camera cam_start2;

	public Material mat_noir;

	public GameObject question;

	public GameObject Ecran_noir;

	public GameObject Ecran_de_fin;

	public GameObject jokers;

	public virtual void Start()
	{
		cam_princ.enabled = false;
		cam_start.enabled = true;
		question = GameObject.Find("Question");
		question.SetActive(false);
		Ecran_noir = GameObject.Find("Ecran_Noir");
		Ecran_noir.SetActive(false);
		Ecran_de_fin = GameObject.Find("Screen de Fin");
		Ecran_de_fin.SetActive(false);
		jokers = GameObject.Find("Jokers");
		jokers.SetActive(false);
	}

	public virtual void Update()
	{
		if (PlayerPrefs.GetInt("Jeu Start") == 1)
		{
			cam_princ.enabled = true;
			cam_start.enabled = false;
			question.SetActive(true);
			Ecran_noir.SetActive(true);
			jokers.SetActive(true);
			PlayerPrefs.SetInt("Jeu Start", 0);
		}
	}

	public virtual void Main()
	{
	}
}

/*
 * Moves its object 0.12 units along z every frame, and every half second calls Start on the
 * Questions component of scrip.
 */
using System;
using UnityEngine;

[Serializable]
public class tempr : MonoBehaviour
{
	public float minuteur = 0.5f;

	public GameObject scrip;

	public virtual void Start()
	{
	}

	public virtual void Update()
	{
		Vector3 position = transform.position;
		position.z += 0.12f;
		transform.position = position;
		minuteur -= Time.deltaTime;
		if (minuteur <= 0f)
		{
			minuteur = 0.5f;
			scrip.GetComponent<Questions>().Start();
		}
	}

	public virtual void Main()
	{
	}
}

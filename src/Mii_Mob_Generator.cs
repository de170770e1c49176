/*
 * Spawns 100 figures when the scene starts, picking one of two prefabs at random for each, and
 * lays them out in rows by moving a running x, y, z position. Each figure is parented under mob,
 * and its parts are tagged. A second pass then paints every object tagged "mii" with one of eight
 * materials, drawing a new material after each three objects. The position fields serve only as
 * scratch during spawning and are put back to their defaults at the end.
 */
using System;
using UnityEngine;

[Serializable]
public class Mii_Mob_Generator : MonoBehaviour
{
    private int i;
    public float x = 0f;

    public float y = 3.4f;

    public float z = 0f;

    private int random;

    public GameObject Mii_Homme;

    public GameObject Mii_Femme;

    public GameObject mob;

    public Material mat_rouge;

    public Material mat_bleu;

    public Material mat_vert;

    public Material mat_orange;

    public Material mat_violet;

    public Material mat_cyan;

    public Material mat_vertclair;

    public Material mat_orangefonce;

    /// <summary>
    /// Counts how many objects have received the current material. It starts from its inspector
    /// value, so a value of 3 or more forces a fresh draw on the first object.
    /// </summary>
    public int nb_ite;

    public virtual void Start()
    {
        i = 1;
        // Row breaks at i = 15, 30, 44, 58, 72 and 87 give rows of 14, 15, 14, 14, 14, 15 and 14
        // figures. Within a row z drops by 6, so figure 1 sits at z 0 and figure 14 at z -78. Each
        // new row starts 5 higher in x and 8 higher in y.
        while (i <= 100)
        {
            if (i == 15)
            {
                x = 5f;
                y = 11.4f;
                z = 3f;
            }

            if (i == 30)
            {
                x = 10f;
                y = 19.4f;
                z = 0f;
            }

            if (i == 44)
            {
                x = 15f;
                y = 27.4f;
                z = 0f;
            }

            if (i == 58)
            {
                x = 20f;
                y = 35.4f;
                z = 0f;
            }

            if (i == 72)
            {
                x = 25f;
                y = 43.4f;
                z = 3f;
            }

            if (i == 87)
            {
                x = 30f;
                y = 51.4f;
                z = 0f;
            }

            // With int bounds the maximum is excluded, so this yields only 0 or 1, with equal odds
            // for the two prefabs.
            random = UnityEngine.Random.Range(0, 2);
            if (random == 0)
            {
                GameObject individual = Instantiate(Mii_Homme, new Vector3(x, y, z), transform.rotation);
                individual.transform.SetParent(mob.transform);
                // Arms and body get "mii" so the colouring pass finds them, while hair gets "mii2"
                // and keeps its prefab material.
                individual.transform.Find("Bras_G").tag = "mii";
                individual.transform.Find("Cheveux").tag = "mii2";
                individual.transform.Find("Bras_D").tag = "mii";
                individual.transform.Find("Corps").tag = "mii";
            }

            if (random == 1)
            {
                GameObject individual = Instantiate(Mii_Femme, new Vector3(x, y, z), transform.rotation);
                individual.transform.SetParent(mob.transform);
                individual.transform.Find("Bras_G").tag = "mii";
                individual.transform.Find("Cheveux").tag = "mii2";
                individual.transform.Find("Bras_D").tag = "mii";
                individual.transform.Find("Corps").tag = "mii";
            }

            z -= 6f;
            i++;
        }

        random = UnityEngine.Random.Range(0, 8);
        // The search covers every active object tagged "mii" in the scene. With three tagged parts
        // per figure, the spawned figures add 300 entries.
        GameObject[] array = GameObject.FindGameObjectsWithTag("mii");
        foreach (GameObject obj in array)
        {
            // After three objects share a material, a new index in 0..7 is drawn, and it may
            // repeat the previous one.
            if (nb_ite >= 3)
            {
                random = UnityEngine.Random.Range(0, 8);
                nb_ite = 0;
            }

            if (random == 0)
            {
                obj.GetComponent<Renderer>().material = mat_rouge;
                nb_ite++;
            }

            if (random == 1)
            {
                obj.GetComponent<Renderer>().material = mat_bleu;
                nb_ite++;
            }

            if (random == 2)
            {
                obj.GetComponent<Renderer>().material = mat_vert;
                nb_ite++;
            }

            if (random == 3)
            {
                obj.GetComponent<Renderer>().material = mat_orange;
                nb_ite++;
            }

            if (random == 4)
            {
                obj.GetComponent<Renderer>().material = mat_violet;
                nb_ite++;
            }

            if (random == 5)
            {
                obj.GetComponent<Renderer>().material = mat_cyan;
                nb_ite++;
            }

            if (random == 6)
            {
                obj.GetComponent<Renderer>().material = mat_vertclair;
                nb_ite++;
            }

            if (random == 7)
            {
                obj.GetComponent<Renderer>().material = mat_orangefonce;
                nb_ite++;
            }
        }

        x = 0f;
        y = 3.4f;
        z = 0f;
    }

    public virtual void Update()
    {
    }
}

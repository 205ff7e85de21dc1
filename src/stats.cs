/*
 * Runs one night of play. Awake sets the save path, and Start reads the saved night number noc
 * from a JSON file, caps it at 6 and uses it to pick the starting latarki value. The
 * zmiana_godziny coroutine then adds one hour every 60 seconds, and Update copies latarki and the
 * hour into text labels every frame. After the sixth hour, zakonczenie_nocy saves the next night,
 * swaps cameras and UI, plays the ending sound and animation, and loads a scene chosen by the new
 * night number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using UnityEngine.UI;
using UnityEngine.SceneManagement;
using System;
using System.IO;

public class stats : MonoBehaviour
{
    /// <summary>
    /// Static fields keep their value when a scene reloads, which is why Start resets godzina and
    /// koniec_nocy.
    /// </summary>
    public static float godzina;
    /// <summary>
    /// Starts at 100 only on first load; after that it keeps whatever value it had in the previous
    /// scene until Start overwrites it.
    /// </summary>
    public static float latarki = 100;

    [SerializeField] private TMP_Text latarki_text;
    [SerializeField] private GameObject zakonczenie_nocy_animacja;
    [SerializeField] private GameObject panel;
    [SerializeField] private GameObject panel2;
    [SerializeField] private GameObject kaseta;
    [SerializeField] private GameObject panel_koncowy;
    [SerializeField] private GameObject statsy;
    [SerializeField] private GameObject kamery;
    [SerializeField] private GameObject kamera;
    [SerializeField] private GameObject kameryui;

   [SerializeField] private AudioSource dzwiek_zakonczenia_nocy;
   [SerializeField] private AudioSource ambience;

    public static bool koniec_nocy;

    bool animacja_odpalona = false;


    [SerializeField] private Text godzina_text;

    private float noc;
    private string path;


    private void Start()
    {
        koniec_nocy = false;
        godzina = 0;
        StartCoroutine(zmiana_godziny());


        // wczytaj needs path, which Awake has already set before Start runs.
        wczytaj();

        if (noc > 6)
        {
            noc = 6;
        }

        // The mapping is night 1 → 50, 2 → 40, 3 → 35, 4 → 25, 5 → 20, 6 → 15. A value below 1 or
        // a fractional night matches no branch and leaves latarki unchanged.
        if (noc == 1)
        {
            latarki = 50;
        }

        if (noc == 2)
        {
            latarki = 40;
        }

        if (noc == 3)
        {
            latarki = 35;
        }

        if (noc == 4)
        {
            latarki = 25;
        }

        if (noc == 5)
        {
            latarki = 20f;
        }

        if (noc == 6)
        {
            latarki = 15;
        }




    }


    private void wczytaj()
    {
        if (File.Exists(path))
        {
            string json = File.ReadAllText(path);
            ZapisGry data = JsonUtility.FromJson<ZapisGry>(json);


            noc = data.Noc;
        }
        else
        {
            // With no save file, play starts at night 1 and a file holding Noc = 1 is written.
            noc = 1f;
            string json = JsonUtility.ToJson(new ZapisGry { Noc = 1}, true);
            File.WriteAllText(path, json);
        }
    }

    void Awake()
    {
            path = Path.Combine(Application.persistentDataPath, "zapis_gry.json");
        

    }
    void Update()
    {
        latarki_text.text = "" + latarki;
        godzina_text.text = ("" + godzina) + " AM";
    }

    IEnumerator zmiana_godziny()
    {

        // The do/while waits before each increment, so with godzina starting at 0 the loop ends
        // after six waits, about six minutes.
        do
        {
            yield return new WaitForSeconds(60);
            godzina += 1;
    

        } while (godzina != 6);

        if (!animacja_odpalona)
        {
           StartCoroutine(zakonczenie_nocy());
           yield break;
        }



                

    }

    /// <summary>
    /// The ending sequence takes about 10.5 seconds in total (8 s, then 1.5 s, then 1 s) before a
    /// new scene loads.
    /// </summary>
    IEnumerator zakonczenie_nocy()
    {
        // zapisz writes noc + 1 before noc itself is incremented, so finishing night 3 saves 4 and
        // leaves noc at 4.
        zapisz();
        noc += 1;
        kameryui.SetActive(false);
        kamera.SetActive(true);
        kamery.SetActive(false);
        kamera.GetComponent<Animator>().Play("jumpscarowany");
        ruchpostaci.jumpscare_aktywny = true;

       dzwiek_zakonczenia_nocy.Play();
       zakonczenie_nocy_animacja.SetActive(true);
       ambience.Stop();
       koniec_nocy = true;
        yield return new WaitForSeconds(8);
        panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);
       zakonczenie_nocy_animacja.SetActive(false);
       panel_koncowy.SetActive(true);        
       panel.SetActive(false);
       panel2.SetActive(true);
       kaseta.SetActive(true);
       yield return new WaitForSeconds(1);

        // Finishing night 6 makes noc 7, which loads scene 2; earlier nights load scene 1 again,
        // which restarts this script with the saved night.
        if (noc > 6)
        {
            SceneManager.LoadScene(2);
        }
        else
        {
            SceneManager.LoadScene(1);
        }


    }

    void zapisz()
    {
        string json = JsonUtility.ToJson(new ZapisGry
        {

            pierwszy_raz = true,
            Noc = noc+1

        }, true);
        File.WriteAllText(path, json);
    }
}

/// <summary>
/// JsonUtility serializes the public fields of this Serializable class; a field missing from the
/// file reads back as 0 or false.
/// </summary>
[System.Serializable]
public class ZapisGry
{
    public float Noc;
    public bool pierwszy_raz;
    public int GodzinyGrania;

}

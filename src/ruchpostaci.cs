/*
 * Runs one gameplay scene. On start it reads the noc value from a JSON save, creating the file or
 * clamping the value to 1–6, and reads two display settings from a second JSON file. After a short
 * intro it starts one coroutine per character: jacob and jakubka always, smutas and gornik only
 * when noc is not 1. Each coroutine steps its character through fixed Transforms on a timer that
 * shortens as noc rises, and the last step either sends the character back or starts that
 * character's jumpscare coroutine. The static jumpscare_aktywny flag is the shared stop signal:
 * once set, every movement loop ends at its next check and Update ignores Escape. After a
 * jumpscare, Space loads scene 1 once mozna_kontynuowac is set, and holding Escape for 3 s loads
 * scene 0.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using TMPro;
using System;
using System.IO;
using UnityEngine.SceneManagement;

/// <summary>
/// Keeps all per-scene state in serialized references and a few fields. The coroutines and Update
/// coordinate through these fields and through the members they read from menedzerkamer, stats and
/// gracz.
/// </summary>
public class ruchpostaci : MonoBehaviour
{

    /// <summary>
    /// Awake has already set path and path2, which wczytaj and ustawieniawczytaj need. The statics
    /// are reset here because static fields keep their values across scene loads. Without this, a
    /// new run after a jumpscare or a menu visit would begin with jumpscare_aktywny true and the
    /// characters partway along their routes.
    /// </summary>
    private void Start()
    {
        wczytaj();
        // StartCoroutine only runs wczytajgre up to its first one-second wait here, so the resets
        // below finish long before any movement coroutine starts.
        StartCoroutine(wczytajgre());
        ustawieniawczytaj();
        jumpscare_aktywny = false;
        pozycja_gorala = 1f;
        pozycja_jacoba = 1f;
        pozycja_jakubki = 1f;
        pozycja_smutasa = 1f;
       
    }
    /// <summary>
    /// Builds both file paths under Application.persistentDataPath. Unity runs Awake before Start,
    /// which is where the paths are first used.
    /// </summary>
    private void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "zapis_gry.json");
        path2 = Path.Combine(Application.persistentDataPath, "ustawienia.json");
    }
    /// <summary>
    /// Reads noc and Pierwszy_raz from the save file and keeps noc within 1 to 6. If the file is
    /// missing, it is created with pierwszy_raz false and Noc 1.
    /// </summary>
    private void wczytaj()
    {
        if (File.Exists(path))
        {
            string contents = File.ReadAllText(path);
            ZapisGry moj_zapis = JsonUtility.FromJson<ZapisGry>(contents);
            Pierwszy_raz = moj_zapis.pierwszy_raz;
            noc = moj_zapis.Noc;
            // napraw_zapis is called before noc is clamped because it tests the out-of-range value
            // to decide what to write. Example: a saved Noc of 9 makes it write Noc 6 with the
            // same pierwszy_raz, and then noc becomes 6 here.
            if (noc < 1)
            {
                napraw_zapis();
                noc = 1;
            }
            if (noc > 6)
            {
                napraw_zapis();
                noc = 6;
            }
           

        }
        else
        {
            // With no save file, the scene starts at noc 1 and writes that default so that later
            // loads find a file.
            noc = 1;
            ZapisGry moj_zapis = new ZapisGry
            {
                pierwszy_raz = false,
                Noc = 1
            };
            string json = JsonUtility.ToJson(moj_zapis, true);
            File.WriteAllText(path, json);
        }
    }

    /// <summary>
    /// Rewrites the save with Noc set to the nearer bound, 1 or 6, and keeps Pierwszy_raz. If noc
    /// is already within range, it writes nothing.
    /// </summary>
    private void napraw_zapis()
    {
        if (noc < 1)
        {
            ZapisGry moj_zapis = new ZapisGry
            {
                pierwszy_raz = Pierwszy_raz,
                Noc = 1
            };
            string json = JsonUtility.ToJson(moj_zapis, true);
            File.WriteAllText(path, json);
        }
        if(noc > 6)
        {
            ZapisGry moj_zapis = new ZapisGry
            {
                pierwszy_raz = Pierwszy_raz,
                Noc = 6
            };
            string json = JsonUtility.ToJson(moj_zapis, true);
            File.WriteAllText(path, json);
        }

    }

    /// <summary>
    /// Loads postpro and slabejumpscary from the settings file, or sets both to false when the file
    /// is absent, then applies them. Unlike wczytaj, it never creates the file.
    /// </summary>
    private void ustawieniawczytaj()
    {
        if (File.Exists(path2))
        {
            string contents = File.ReadAllText(path2);
            UstawieniaGry moj_zapis = JsonUtility.FromJson<UstawieniaGry>(contents);
            postproccess = moj_zapis.postpro;
            slabe_jumpscary = moj_zapis.slabejumpscary;
           
        }
        else
        {
            postproccess = false;
            slabe_jumpscary = false;
        }
        zastosuj_ustawienia();
    }

    private void zastosuj_ustawienia()
    {
        // A true postproccess flag deactivates the post_proccessing object and false activates it,
        // so the default of false leaves the object on.
        if (postproccess == true)
        {
            post_proccessing.SetActive(false);
        }
        else
        {
            post_proccessing.SetActive(true);
        }
    }

    /// <summary>
    /// One second after Start it hides kaseta, plays the panel and tutorial animations and starts
    /// ambience. Half a second later it starts the movement coroutines and shows the noc title, so
    /// every character's first step happens 1.5 s into the scene.
    /// </summary>
    private IEnumerator wczytajgre()
    {
        yield return new WaitForSeconds(1);
        kaseta.SetActive(false);
        panel.GetComponent<Animator>().Play("ukryj");
        ambience.Play();
        tutorial1.GetComponent<Animator>().Play("tutorial1");
        tutorial2.GetComponent<Animator>().Play("tutorial2");
        tutorial3.GetComponent<Animator>().Play("tutorial3");
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(ruch_jacoba());
        StartCoroutine(ruch_jakubki());
        // The smutas and gornik loops have no wait for noc 1, so they may only be started when noc
        // is not 1, as this check ensures.
        if (noc != 1)
        {
            StartCoroutine(ruch_smumtasa());
            StartCoroutine(ruch_gorala());
        }
        noc_intro.SetActive(true);
        // noc is a float, but whole values print without a decimal part; for example, 3 gives "Noc
        // 3".
        noc_intro.GetComponent<TMP_Text>().text = "Noc " + noc.ToString();
        muzyka_intro_noc.Play();
    }

    /// <summary>
    /// Moves jacob one position per wait. Positions 1 to 7 map to jacob_poz_1 to jacob_poz_7, and
    /// position 8 is the attack check. The wait falls from 30 s at noc 1 to 7 s at noc 6, so the
    /// first check comes 7 × 30 = 210 s after the first step at noc 1 and 7 × 7 = 49 s after it at
    /// noc 6.
    /// </summary>
    private IEnumerator ruch_jacoba()
    {

        
        while (true)
        {
            // The three exit checks run only at the top of each iteration. Setting jakub_wylaczony
            // or ending the night therefore stops jacob after the current wait, not at once.
            if(jumpscare_aktywny == true) { yield break; }
            if (jakub_wylaczony == true) { yield break; }
            if (stats.koniec_nocy == true) { yield break; }


            if (pozycja_jacoba == 1)
            {
                jacob.transform.position = jacob_poz_1.position;
                jacob.transform.rotation = jacob_poz_1.rotation;
                // If the player has the feed open that jacob is leaving or entering, that feed
                // plays its transition animation and the glitch sound. This covers camera 3 at
                // positions 1 and 2, and camera 2 at positions 2 and 3.
                if(menedzerkamer.kamera_id == 3 && menedzerkamer.kamery_otwarte == true)
                {
                    lazienka_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jacoba == 2)
            {
                jacob.transform.position = jacob_poz_2.position;
                jacob.transform.rotation = jacob_poz_2.rotation;
                if (menedzerkamer.kamera_id == 3 && menedzerkamer.kamery_otwarte == true)
                {
                    lazienka_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
                if(menedzerkamer.kamera_id == 2 && menedzerkamer.kamery_otwarte == true)
                {
                    korytarz_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jacoba == 3)
            {
                jacob.transform.position = jacob_poz_3.position;
                jacob.transform.rotation = jacob_poz_3.rotation;
                if (menedzerkamer.kamera_id == 2 && menedzerkamer.kamery_otwarte == true)
                {
                    korytarz_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jacoba == 4)
            {
                jacob.transform.position = jacob_poz_4.position;
                jacob.transform.rotation = jacob_poz_4.rotation;
            }
            if (pozycja_jacoba == 5)
            {
                jacob.transform.position = jacob_poz_5.position;
                jacob.transform.rotation = jacob_poz_5.rotation;
            }
            if (pozycja_jacoba == 6)
            {
                jacob.transform.position = jacob_poz_6.position;
                jacob.transform.rotation = jacob_poz_6.rotation;
            }
            if (pozycja_jacoba == 7)
            {
                jacob.transform.position = jacob_poz_7.position;
                jacob.transform.rotation = jacob_poz_7.rotation;
            }
            if (pozycja_jacoba == 8)
            {
                // When gracz.schowany is true, jacob is shown at jacob_poz_1 during this wait, and
                // the increment then moves him straight to 2. Each later cycle therefore also
                // takes seven waits between attack checks.
                if (gracz.schowany == true)
                {
                    pozycja_jacoba = 1;
                    jacob.transform.position = jacob_poz_1.position;
                    jacob.transform.rotation = jacob_poz_1.rotation;
                }
                else
                {
                    // jumpscare_jakub sets jumpscare_aktywny before its first yield, so the loop
                    // sees the flag after this wait and ends, leaving pozycja_jacoba at 9.
                    StartCoroutine(jumpscare_jakub());
                    
                }
            }
            // wczytaj clamps noc to 1–6, so for whole values exactly one of these waits applies on
            // each iteration.
            if (noc == 1) { yield return new WaitForSeconds(30f); }
            if (noc == 2) { yield return new WaitForSeconds(25f); }
            if (noc == 3) { yield return new WaitForSeconds(20f); }
            if (noc == 4) { yield return new WaitForSeconds(15f); }
            if (noc == 5) { yield return new WaitForSeconds(10f); }
            if (noc == 6) { yield return new WaitForSeconds(7f); }
            pozycja_jacoba = pozycja_jacoba + 1;
        }
    }

    /// <summary>
    /// Follows the same scheme as ruch_jacoba, with eight positions and the check at 9. Waits run
    /// from 35 s at noc 1 to 12 s at noc 6, so at noc 6 the first check comes 8 × 12 = 96 s after
    /// the first step. Camera 1 glitches at positions 1 and 2, and camera 2 at positions 3 and 4.
    /// </summary>
    private IEnumerator ruch_jakubki()
    {

       
        while (true)
        {
            if (stats.koniec_nocy == true) { yield break; }
            if (jumpscare_aktywny == true) { yield break; }
             if (jakubka_wylaczona == true) { yield break; }

            
            if (pozycja_jakubki == 1)
            {
                jakubka.transform.position = jakubka_poz_1.position;
                jakubka.transform.rotation = jakubka_poz_1.rotation;
                if (menedzerkamer.kamera_id == 1 && menedzerkamer.kamery_otwarte == true)
                {
                    scena_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jakubki == 2)
            {
                jakubka.transform.position = jakubka_poz_2.position;
                jakubka.transform.rotation = jakubka_poz_2.rotation;
                if (menedzerkamer.kamera_id == 1 && menedzerkamer.kamery_otwarte == true)
                {
                    scena_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jakubki == 3)
            {
                jakubka.transform.position = jakubka_poz_3.position;
                jakubka.transform.rotation = jakubka_poz_3.rotation;
                if (menedzerkamer.kamera_id == 2 && menedzerkamer.kamery_otwarte == true)
                {
                    korytarz_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jakubki == 4)
            {
                jakubka.transform.position = jakubka_poz_4.position;
                jakubka.transform.rotation = jakubka_poz_4.rotation;
                if (menedzerkamer.kamera_id == 2 && menedzerkamer.kamery_otwarte == true)
                {
                    korytarz_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_jakubki == 5)
            {
                jakubka.transform.position = jakubka_poz_5.position;
                jakubka.transform.rotation = jakubka_poz_5.rotation;
            }
            if (pozycja_jakubki == 6)
            {
                jakubka.transform.position = jakubka_poz_6.position;
                jakubka.transform.rotation = jakubka_poz_6.rotation;
            }
            if (pozycja_jakubki == 7)
            {
                jakubka.transform.position = jakubka_poz_7.position;
                jakubka.transform.rotation = jakubka_poz_7.rotation;
            }
            if (pozycja_jakubki == 8)
            {
                jakubka.transform.position = jakubka_poz_8.position;
                jakubka.transform.rotation = jakubka_poz_8.rotation;
            }
            if (pozycja_jakubki == 9)
            {
                // The reset works as it does for jacob: jakubka sits at jakubka_poz_1 during this
                // wait and then continues from 2.
                if (gracz.schowany == true)
                {
                    pozycja_jakubki = 1;
                    jakubka.transform.position = jakubka_poz_1.position;
                    jakubka.transform.rotation = jakubka_poz_1.rotation;
                }
                else
                {
                    StartCoroutine(jumpscare_jakubka());
                    
                }
            }
            if (noc == 1) { yield return new WaitForSeconds(35f); }
            if (noc == 2) { yield return new WaitForSeconds(30f); }
            if (noc == 3) { yield return new WaitForSeconds(25f); }
            if (noc == 4) { yield return new WaitForSeconds(20f); }
            if (noc == 5) { yield return new WaitForSeconds(15f); }
            if (noc == 6) { yield return new WaitForSeconds(12f); }
            pozycja_jakubki = pozycja_jakubki + 1;

        }
    }

    /// <summary>
    /// Moves gornik through six Transforms, hides him at 7, shows gornik_w_wentach at 8 and starts
    /// jumpscare_goral at 9. Unlike jacob and jakubka, there is no gracz.schowany check and nothing
    /// in this loop sends him back. pozycja_gorala is public static, so other classes can change it
    /// between steps.
    /// </summary>
    private IEnumerator ruch_gorala()
    {

        
        while (true)
        {
            if (stats.koniec_nocy == true) { yield break; }
            if (jumpscare_aktywny == true) { yield break; }
            if (goral_wylaczony == true) { yield break; }
           
            if (pozycja_gorala == 1)
            {
                // The object is activated here because position 7 deactivates it, so any return to
                // 1 shows gornik again.
                gornik.SetActive(true);
                gornik.transform.position = gornik_poz_1.position;
                gornik.transform.rotation = gornik_poz_1.rotation;
                // Camera 4 glitches at positions 1 and 2, and camera 7 at positions 6 and 7.
                if (menedzerkamer.kamera_id == 4 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_1_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_gorala == 2)
            {
                gornik.transform.position = gornik_poz_2.position;
                gornik.transform.rotation = gornik_poz_2.rotation;
                if (menedzerkamer.kamera_id == 4 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_1_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_gorala == 3)
            {
                gornik.transform.position = gornik_poz_3.position;
                gornik.transform.rotation = gornik_poz_3.rotation;
            }
            if (pozycja_gorala == 4)
            {
                gornik.transform.position = gornik_poz_4.position;
                gornik.transform.rotation = gornik_poz_4.rotation;
            }
            if (pozycja_gorala == 5)
            {
                gornik.transform.position = gornik_poz_5.position;
                gornik.transform.rotation = gornik_poz_5.rotation;
            }
            if (pozycja_gorala == 6)
            {
                gornik.transform.position = gornik_poz_6.position;
                gornik.transform.rotation = gornik_poz_6.rotation;
                if (menedzerkamer.kamera_id == 7 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_2_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_gorala == 7)
            {
                gornik.SetActive(false);
                if (menedzerkamer.kamera_id == 7 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_2_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_gorala == 8)
            {
                // From this step on, gornik is shown only through gornik_w_wentach and its
                // "normal" animation; the next step is the attack.
                gornik_w_wentach.SetActive(true);
                gornik_w_wentach.GetComponent<Animator>().Play("normal");
            }
            if (pozycja_gorala == 9)
            {
                StartCoroutine(jumpscare_goral());
            }
            // There is no wait for noc 1. Waits run from 40 s at noc 2 to 10 s at noc 6, so at noc
            // 2 the attack starts 8 × 40 = 320 s after the first step.
            if (noc == 2) { yield return new WaitForSeconds(40f); }
            if (noc == 3) { yield return new WaitForSeconds(30f); }
            if (noc == 4) { yield return new WaitForSeconds(20f); }
            if (noc == 5) { yield return new WaitForSeconds(15f); }
            if (noc == 6) { yield return new WaitForSeconds(10f); }
            pozycja_gorala = pozycja_gorala + 1;
        }

        
    }

    /// <summary>
    /// Moves smutas through seven Transforms, hides him at 8, shows smutas_w_wentach with "normal2"
    /// at 9 and starts jumpscare_smutas at 10, again with no gracz.schowany check. Camera 5
    /// glitches at positions 1 and 2, and camera 6 at positions 7 and 8. Waits run from 40 s at noc
    /// 2 to 15 s at noc 6, so at noc 6 the attack comes 9 × 15 = 135 s after the first step.
    /// </summary>
    private IEnumerator ruch_smumtasa()
    {

        
        while (true)
        {
            if (stats.koniec_nocy == true) { yield break; }
            if (jumpscare_aktywny == true) { yield break; }
            if (smutas_wylaczony == true) { yield break; }
           
            if (pozycja_smutasa == 1)
            {
                // The object is reactivated because position 8 deactivates it.
                smutas.SetActive(true);
                smutas.transform.position = smutas_poz_1.position;
                smutas.transform.rotation = smutas_poz_1.rotation;
                if (menedzerkamer.kamera_id == 5 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_1_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_smutasa == 2)
            {
                smutas.transform.position = smutas_poz_2.position;
                smutas.transform.rotation = smutas_poz_2.rotation;
                if (menedzerkamer.kamera_id == 5 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_1_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_smutasa == 3)
            {
                smutas.transform.position = smutas_poz_3.position;
                smutas.transform.rotation = smutas_poz_3.rotation;
            }
            if (pozycja_smutasa == 4)
            {
                smutas.transform.position = smutas_poz_4.position;
                smutas.transform.rotation = smutas_poz_4.rotation;
            }
            if (pozycja_smutasa == 5)
            {
                smutas.transform.position = smutas_poz_5.position;
                smutas.transform.rotation = smutas_poz_5.rotation;
            }
            if (pozycja_smutasa == 6)
            {
                smutas.transform.position = smutas_poz_6.position;
                smutas.transform.rotation = smutas_poz_6.rotation;
            }
            if (pozycja_smutasa == 7)
            {
                smutas.transform.position = smutas_poz_7.position;
                smutas.transform.rotation = smutas_poz_7.rotation;
                if (menedzerkamer.kamera_id == 6 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_smutasa == 8)
            {
                smutas.SetActive(false);
                if (menedzerkamer.kamera_id == 6 && menedzerkamer.kamery_otwarte == true)
                {
                    pokoj_zabaw_2_ef.GetComponent<Animator>().Play("kamera przejscie");
                    glitch.Play();
                }
            }
            if (pozycja_smutasa == 9)
            {
                smutas_w_wentach.SetActive(true);
                smutas_w_wentach.GetComponent<Animator>().Play("normal2");
            }
            if (pozycja_smutasa == 10)
            {
                StartCoroutine(jumpscare_smutas());
            }
            // As in ruch_gorala, there is no noc 1 wait, which relies on wczytajgre never starting
            // this loop at noc 1.
            if (noc == 2) { yield return new WaitForSeconds(40f); }
            if (noc == 3) { yield return new WaitForSeconds(35f); }
            if (noc == 4) { yield return new WaitForSeconds(25f); }
            if (noc == 5) { yield return new WaitForSeconds(20f); }
            if (noc == 6) { yield return new WaitForSeconds(15f); }
            pozycja_smutasa = pozycja_smutasa + 1;
        }

        
    }

    /// <summary>
    /// Hides the camera system and stats, switches to kamera with its "jumpscarowany" animation and
    /// shows jacob's jumpscare object. Static and its sound then run for 6 s, the static is dimmed,
    /// the game-over screen appears, and 2 s later Space is accepted. The other three jumpscare
    /// coroutines follow the same steps, each with its own object.
    /// </summary>
    private IEnumerator jumpscare_jakub()
    {
        ambience.Stop();
        statystyki.SetActive(false);
        kameryui.SetActive(false);
        kamery.SetActive(false);
        kamera.SetActive(true);
        kamera.GetComponent<Animator>().Play("jumpscarowany");
        // With slabe_jumpscary false, one random sound plays for 1 s; otherwise
        // familijny_jumpscare plays for 4 s instead. Space therefore becomes available 9 s or 12 s
        // after the attack.
        if (slabe_jumpscary == false)
        {
            jumpscare_jakub_objekt.SetActive(true);
            // The flag is set before the first yield, so every movement loop stops at its next
            // check and Update ignores Escape from the next frame on.
            jumpscare_aktywny = true;
            jumpscare_efekt.SetActive(true);
            // With integer arguments Random.Range excludes the upper bound, so this picks 1, 2, 3
            // or 4 and exactly one of the branches below plays.
            wylosowany_dzwiek = UnityEngine.Random.Range(1, 5);
            if (wylosowany_dzwiek == 1)
            {
                jumpscare1.Play();
            }
            if (wylosowany_dzwiek == 2)
            {
                jumpscare2.Play();
            }
            if (wylosowany_dzwiek == 3)
            {
                jumpscare3.Play();
            }
            if (wylosowany_dzwiek == 4)
            {
                jumpscare4.Play();
            }

            yield return new WaitForSeconds(1f);
            // Stops whichever of the four sounds was chosen; the other three are not playing.
            jumpscare4.Stop();
            jumpscare3.Stop();
            jumpscare2.Stop();
            jumpscare1.Stop();
            jumpscare_efekt.SetActive(false);
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            // Dims the static to 30% opacity as the game-over screen is shown.
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        else
        {
            jumpscare_jakub_objekt.SetActive(true);
            jumpscare_aktywny = true;
            familijny_jumpscare.Play();
            yield return new WaitForSeconds(4f);
            familijny_jumpscare.Stop();
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        // This final yield only adds one frame before the coroutine ends, after the game-over
        // steps have already run.
        yield return null;
    }

    /// <summary>
    /// Runs the same sequence as jumpscare_jakub but shows jumpscare_jakubka_objekt; it disables
    /// the cameras first and then the ambience, and this order does not change the result.
    /// </summary>
    private IEnumerator jumpscare_jakubka()
    { 
        kamery.SetActive(false);
        kameryui.SetActive(false);
        ambience.Stop();
        statystyki.SetActive(false);
        kamera.SetActive(true);
        kamera.GetComponent<Animator>().Play("jumpscarowany");
        if (slabe_jumpscary == false)
        {
            jumpscare_jakubka_objekt.SetActive(true);
            // Set before any yield, as in jumpscare_jakub, so ruch_jakubki ends after its current
            // wait.
            jumpscare_aktywny = true;
            jumpscare_efekt.SetActive(true);
            wylosowany_dzwiek = UnityEngine.Random.Range(1, 5);
            if (wylosowany_dzwiek == 1)
            {
                jumpscare1.Play();
            }
            if (wylosowany_dzwiek == 2)
            {
                jumpscare2.Play();
            }
            if (wylosowany_dzwiek == 3)
            {
                jumpscare3.Play();
            }
            if (wylosowany_dzwiek == 4)
            {
                jumpscare4.Play();
            }

            yield return new WaitForSeconds(1f);
            jumpscare4.Stop();
            jumpscare3.Stop();
            jumpscare2.Stop();
            jumpscare1.Stop();
            jumpscare_efekt.SetActive(false);
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        else
        {
            jumpscare_jakubka_objekt.SetActive(true);
            jumpscare_aktywny = true;
            familijny_jumpscare.Play();
            yield return new WaitForSeconds(4f);
            familijny_jumpscare.Stop();
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        yield return null;
    }

    /// <summary>
    /// Runs the same sequence as jumpscare_jakub with jumpscare_goral_objekt. It is reached from
    /// ruch_gorala at position 9 whatever the value of gracz.schowany.
    /// </summary>
    private IEnumerator jumpscare_goral()
    {
        kamery.SetActive(false);
        kameryui.SetActive(false);
        ambience.Stop();
        statystyki.SetActive(false);
        kamera.SetActive(true);
        kamera.GetComponent<Animator>().Play("jumpscarowany");
        if (slabe_jumpscary == false)
        {
            jumpscare_goral_objekt.SetActive(true);
            jumpscare_aktywny = true;
            jumpscare_efekt.SetActive(true);
            wylosowany_dzwiek = UnityEngine.Random.Range(1, 5);
            if (wylosowany_dzwiek == 1)
            {
                jumpscare1.Play();
            }
            if (wylosowany_dzwiek == 2)
            {
                jumpscare2.Play();
            }
            if (wylosowany_dzwiek == 3)
            {
                jumpscare3.Play();
            }
            if (wylosowany_dzwiek == 4)
            {
                jumpscare4.Play();
            }

            yield return new WaitForSeconds(1f);
            jumpscare4.Stop();
            jumpscare3.Stop();
            jumpscare2.Stop();
            jumpscare1.Stop();
            jumpscare_efekt.SetActive(false);
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        else
        {
            jumpscare_goral_objekt.SetActive(true);
            jumpscare_aktywny = true;
            familijny_jumpscare.Play();
            yield return new WaitForSeconds(4f);
            familijny_jumpscare.Stop();
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        yield return null;
    }

    /// <summary>
    /// Runs the same sequence as jumpscare_jakub with jumpscare_smutas_objekt. It is reached from
    /// ruch_smumtasa at position 10 whatever the value of gracz.schowany.
    /// </summary>
    private IEnumerator jumpscare_smutas()
    {
        kamery.SetActive(false);
        kameryui.SetActive(false);
        ambience.Stop();
        statystyki.SetActive(false);
        kamera.SetActive(true);
        kamera.GetComponent<Animator>().Play("jumpscarowany");
        if (slabe_jumpscary == false)
        {
            jumpscare_smutas_objekt.SetActive(true);
            jumpscare_aktywny = true;
            jumpscare_efekt.SetActive(true);
            wylosowany_dzwiek = UnityEngine.Random.Range(1, 5);
            if (wylosowany_dzwiek == 1)
            {
                jumpscare1.Play();
            }
            if (wylosowany_dzwiek == 2)
            {
                jumpscare2.Play();
            }
            if (wylosowany_dzwiek == 3)
            {
                jumpscare3.Play();
            }
            if (wylosowany_dzwiek == 4)
            {
                jumpscare4.Play();
            }

            yield return new WaitForSeconds(1f);
            jumpscare4.Stop();
            jumpscare3.Stop();
            jumpscare2.Stop();
            jumpscare1.Stop();
            jumpscare_efekt.SetActive(false);
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        else
        {
            jumpscare_smutas_objekt.SetActive(true);
            jumpscare_aktywny = true;
            familijny_jumpscare.Play();
            yield return new WaitForSeconds(4f);
            familijny_jumpscare.Stop();
            static_bo_jumpscarze.SetActive(true);
            static_jumpscare_dzwiek.Play();
            yield return new WaitForSeconds(6f);
            static_bo_jumpscarze.GetComponent<SpriteRenderer>().color = new Color(1f, 1f, 1f, 0.3f);
            game_over_screen.SetActive(true);
            StartCoroutine(restart_gry_po_smierci());
        }
        yield return null;
    }

    /// <summary>
    /// Polls input every frame. The Space check comes before the jumpscare_aktywny early return, so
    /// it still works after a jumpscare, when that flag stays true.
    /// </summary>
    private void Update()
    {
        if(menedzerkamer.kamery_otwarte == true)
        {
            tutorial3.SetActive(false);
        }
        if(Input.GetKeyDown(KeyCode.Space) && mozna_kontynuowac == true)
        {
            StartCoroutine(restartuj());
            // Cleared at once, so further Space presses during the 1 s before the scene loads do
            // not start another restartuj.
            mozna_kontynuowac = false;
        }
        // During a jumpscare or after wczytywanie, Escape is ignored. Clearing przytrzymywany here
        // also makes any pending wroc_do_menu skip the scene change.
        if(jumpscare_aktywny == true)
        {
           powiadomienie.SetActive(false);
            przytrzymywany = false;
            return;
        }
        // A press shows the notification, starts its 5 s hide timer and starts a 3 s check that
        // loads the menu only if this press is still held.
        if(Input.GetKeyDown(KeyCode.Escape))
        {
           powiadomienie.SetActive(true);
            StartCoroutine(zniknij_powiadomienie());
            // Each press gets its own number, so an older wroc_do_menu can tell it is stale.
            // Example: press at 0 s, release at 1 s, press again at 2 s. The check at 3 s finds
            // przytrzymywany true but the count changed, so only the check at 5 s can load the
            // menu.
            nacisniecia_escape++;
            StartCoroutine(wroc_do_menu());
            przytrzymywany = true;
        }
        if(Input.GetKeyUp(KeyCode.Escape))
        {
            // Releasing Escape shows powiadomienie again and clears przytrzymywany, which cancels
            // the pending return to the menu.
            powiadomienie.SetActive(true);
            przytrzymywany = false;
        }
    }

    /// <summary>
    /// Hides the notification 5 s after a press. A timer from an earlier press can hide it sooner;
    /// for example, presses at 0 s and 3 s hide it at 5 s, only 2 s after the second press.
    /// </summary>
    private IEnumerator zniknij_powiadomienie()
    {
        yield return new WaitForSeconds(5f);
        powiadomienie.SetActive(false);
    }
    /// <summary>
    /// Goes to the menu only if the same Escape press is still held when the 3 s wait ends.
    /// </summary>
    private IEnumerator wroc_do_menu()
    {
        int nacisniecie = nacisniecia_escape;
        yield return new WaitForSeconds(3f);
        // Both conditions are needed, because przytrzymywany alone would also be true if Escape
        // were released and pressed again within the 3 s.
        if(przytrzymywany == true && nacisniecie == nacisniecia_escape)
        {
            StartCoroutine(wczytywanie());
        }
    }

    /// <summary>
    /// Setting jumpscare_aktywny here stops all movement loops and blocks further Escape handling
    /// during the 1 s while kaseta and panel2 are shown before scene 0 loads.
    /// </summary>
    private IEnumerator wczytywanie()
    {
        ambience.Stop();
        jumpscare_aktywny = true;
        kaseta.SetActive(true);
        panel2.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(0);
    }
    /// <summary>
    /// Delays accepting Space by 2 s after the game-over screen appears; Update clears the flag
    /// again when Space is pressed.
    /// </summary>
    private IEnumerator restart_gry_po_smierci()
    {
        yield return new WaitForSeconds(2f);
        mozna_kontynuowac = true;
        
        
    }

    /// <summary>
    /// Shows panel2 and kaseta, waits 1 s, then loads build index 1.
    /// </summary>
    private IEnumerator restartuj()
    {
        panel2.SetActive(true);
        kaseta.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(1);
    }

    [SerializeField] GameObject tutorial1;
    [SerializeField] GameObject tutorial2;
    [SerializeField] GameObject tutorial3;
    [SerializeField] GameObject kamera;
    [SerializeField] GameObject statystyki;
    [SerializeField] GameObject kamery;
    [SerializeField] GameObject kameryui;
    [SerializeField] GameObject kaseta;
    [SerializeField] GameObject panel;
    [SerializeField] GameObject panel2;
    [SerializeField] GameObject noc_intro;
    [SerializeField] AudioSource ambience;
    [SerializeField] AudioSource muzyka_intro_noc;
    [SerializeField] GameObject jacob;
    [SerializeField] GameObject jakubka;
    [SerializeField] GameObject smutas;
    [SerializeField] GameObject gornik;
    [SerializeField] GameObject gornik_w_wentach;
    [SerializeField] GameObject smutas_w_wentach;
    /// <summary>
    /// After wczytaj this is a whole number from 1 to 6. It chooses the wait in every movement loop
    /// and decides whether smutas and gornik move at all.
    /// </summary>
    float noc;
    /// <summary>
    /// path is the save file holding Noc and pierwszy_raz, and path2 is the settings file; Awake
    /// sets both.
    /// </summary>
    string path;
    string path2;
    bool slabe_jumpscary;
    bool postproccess;
    bool Pierwszy_raz;
    /// <summary>
    /// przytrzymywany is true while Escape is held after its last press. nacisniecia_escape counts
    /// the presses so that wroc_do_menu can ignore stale waits.
    /// </summary>
    bool przytrzymywany;
    int nacisniecia_escape;
    bool mozna_kontynuowac;
    /// <summary>
    /// Route indexes start at 1 and go up by one after each wait. The jacob and jakubka indexes are
    /// instance fields, while the smutas and gornik ones below are static, which is why Start
    /// resets all four.
    /// </summary>
    float pozycja_jacoba = 1;
    float pozycja_jakubki = 1;
    /// <summary>
    /// Shared stop flag: every jumpscare coroutine and wczytywanie set it, all movement loops and
    /// Update read it, and Start resets it.
    /// </summary>
    public static bool jumpscare_aktywny = false;
    public static float pozycja_smutasa = 1;
    public static float pozycja_gorala = 1;
    /// <summary>
    /// jacob_poz_1 to jacob_poz_7 match positions 1 to 7 of ruch_jacoba; position 8 has no
    /// Transform because it is the attack check.
    /// </summary>
    [SerializeField] Transform jacob_poz_1;
    [SerializeField] Transform jacob_poz_2;
    [SerializeField] Transform jacob_poz_3;
    [SerializeField] Transform jacob_poz_4;
    [SerializeField] Transform jacob_poz_5;
    [SerializeField] Transform jacob_poz_6;
    [SerializeField] Transform jacob_poz_7;

    /// <summary>
    /// jakubka_poz_1 to jakubka_poz_8 match positions 1 to 8 of ruch_jakubki; position 9 is the
    /// attack check.
    /// </summary>
    [SerializeField] Transform jakubka_poz_1;
    [SerializeField] Transform jakubka_poz_2;
    [SerializeField] Transform jakubka_poz_3;
    [SerializeField] Transform jakubka_poz_4;
    [SerializeField] Transform jakubka_poz_5;
    [SerializeField] Transform jakubka_poz_6;
    [SerializeField] Transform jakubka_poz_7;
    [SerializeField] Transform jakubka_poz_8;

    /// <summary>
    /// gornik uses these six Transforms only for positions 1 to 6; positions 7 to 9 hide him, show
    /// gornik_w_wentach and attack.
    /// </summary>
    [SerializeField] Transform gornik_poz_1;
    [SerializeField] Transform gornik_poz_2;
    [SerializeField] Transform gornik_poz_3;
    [SerializeField] Transform gornik_poz_4;
    [SerializeField] Transform gornik_poz_5;
    [SerializeField] Transform gornik_poz_6;

    /// <summary>
    /// smutas uses these seven Transforms for positions 1 to 7; positions 8 to 10 hide him, show
    /// smutas_w_wentach and attack.
    /// </summary>
    [SerializeField] Transform smutas_poz_1;
    [SerializeField] Transform smutas_poz_2;
    [SerializeField] Transform smutas_poz_3;
    [SerializeField] Transform smutas_poz_4;
    [SerializeField] Transform smutas_poz_5;
    [SerializeField] Transform smutas_poz_6;
    [SerializeField] Transform smutas_poz_7;

    /// <summary>
    /// Each attacker has its own *_objekt, while the effect, the static and its sound, the
    /// game-over screen and the four random sounds are shared by all four jumpscare coroutines.
    /// </summary>
    [SerializeField] GameObject jumpscare_efekt;
    [SerializeField] GameObject jumpscare_jakub_objekt;
    [SerializeField] GameObject jumpscare_jakubka_objekt;
    [SerializeField] GameObject jumpscare_smutas_objekt;
    [SerializeField] GameObject jumpscare_goral_objekt;
    [SerializeField] GameObject static_bo_jumpscarze;
    [SerializeField] AudioSource static_jumpscare_dzwiek;
    [SerializeField] GameObject game_over_screen;
    [SerializeField] AudioSource jumpscare1;
    [SerializeField] AudioSource jumpscare2;
    [SerializeField] AudioSource jumpscare3;
    [SerializeField] AudioSource jumpscare4;
    [SerializeField] AudioSource familijny_jumpscare;
    /// <summary>
    /// Holds the int that Random.Range(1, 5) returns, stored as a float and compared with 1 to 4.
    /// </summary>
    float wylosowany_dzwiek;

    /// <summary>
    /// Camera feed objects whose "kamera przejscie" animation plays when a character moves while
    /// that feed is open: scena_ef for camera 1, korytarz_ef for 2, lazienka_ef for 3,
    /// pokoj_zabaw_1_ef for 4, pokoj_zabaw_1_2_ef for 5, pokoj_zabaw_2_ef for 6 and
    /// pokoj_zabaw_2_2_ef for 7.
    /// </summary>
    [SerializeField] GameObject scena_ef;
    [SerializeField] GameObject korytarz_ef;
    [SerializeField] GameObject lazienka_ef;
    [SerializeField] GameObject pokoj_zabaw_1_ef;
    [SerializeField] GameObject pokoj_zabaw_1_2_ef;
    [SerializeField] GameObject pokoj_zabaw_2_ef;
    [SerializeField] GameObject pokoj_zabaw_2_2_ef;

    /// <summary>
    /// Shown on every Escape press and release, and hidden by zniknij_powiadomienie or while
    /// jumpscare_aktywny is true.
    /// </summary>
    [SerializeField] GameObject powiadomienie;

    [SerializeField] AudioSource glitch;

    /// <summary>
    /// zastosuj_ustawienia toggles this object, which is active when postproccess is false.
    /// </summary>
    [SerializeField] GameObject post_proccessing;

    /// <summary>
    /// Per-character stop switches, read only at the top of each loop iteration, so a change takes
    /// effect after the current wait. Start does not reset them.
    /// </summary>
    public bool jakub_wylaczony;
    public bool jakubka_wylaczona;
    public bool smutas_wylaczony;
    public bool goral_wylaczony;
}

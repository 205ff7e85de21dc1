/*
 * Plays the start-of-night phone message for the saved night and manages the button that mutes it.
 * Awake builds the save path before Start reads it, and a night-1 save is created if none exists.
 * The coroutine clamps the night to the range 1 to 6 and waits 1 s. It then shows the button
 * except on night 6 and plays the matching phone source for nights 1 to 5. Update hides the button
 * once that clip stops or a jumpscare starts.
 */
using UnityEngine;

public class phonemenager : MonoBehaviour
{
    string path;
    bool Pierwszy_raz;
    float noc;
    bool noc_rozpoczeta;
    [SerializeField] private GameObject przycisk;
    [SerializeField] private AudioSource phone1, phone2, phone3, phone4, phone5, wycisz;
    void Start()
    {
        wczytaj();
        StartCoroutine(odpal_phone());
    }
    private void Awake()
    {
        path = System.IO.Path.Combine(Application.persistentDataPath, "zapis_gry.json");
    }
    void wczytaj()
    {
        if (System.IO.File.Exists(path))
        {
            string konwersja = System.IO.File.ReadAllText(path);
            ZapisGry dane = JsonUtility.FromJson<ZapisGry>(konwersja);
            Pierwszy_raz = dane.pierwszy_raz;
            noc = dane.Noc;
        }
        else
        {
            noc = 1;
            string json = JsonUtility.ToJson(new ZapisGry
            { pierwszy_raz = false, Noc = 1 }
            , true);
            System.IO.File.WriteAllText(path, json);
        }
    }
    System.Collections.IEnumerator odpal_phone()
    {
        if (noc < 1)
        {
            // The clamp applies only in memory and the file is not rewritten; for example, a saved
            // 0 plays phone1.
            noc = 1;
        }
        if(noc > 6)
        {
            noc = 6;
        }
        yield return new WaitForSeconds(1f);
        if(noc != 6)
        {
            przycisk.SetActive(true);
        }
        if (noc == 1)
        {
            phone1.Play();
            // Set only for nights 1 to 5. On night 6 it stays false, so Update returns at once and
            // the button never appears.
            noc_rozpoczeta = true;
        }
        if (noc == 2)
        {
            phone2.Play();
            noc_rozpoczeta = true;
        }
        if(noc == 3)
        {
            phone3.Play();
            noc_rozpoczeta = true;
        }
        if(noc == 4)
        {
            phone4.Play();
            noc_rozpoczeta = true;
        }
        if(noc == 5)
        {
            phone5.Play();
            noc_rozpoczeta = true;
        }
    }
    public void wycisz_phone()
    {
        // Stops all five sources, not only the current one, and hides the button.
        wycisz.Play();
        phone1.Stop();
        phone2.Stop();
        phone3.Stop();
        phone4.Stop();
        phone5.Stop();
        przycisk.SetActive(false);
    }
    private void Update()
    {
        if (!noc_rozpoczeta)
        {
            return;
        }
        if (ruchpostaci.jumpscare_aktywny)
        {
            phone1.Stop();
            phone2.Stop();
            phone3.Stop();
            phone4.Stop();
            phone5.Stop();
            przycisk.SetActive(false);
        }
        // Checked every frame, so the button also disappears when the message ends on its own or
        // after it has been muted.
        if(noc == 1 && !phone1.isPlaying)
        {
            przycisk.SetActive(false);
        }
        if (noc == 2 && !phone2.isPlaying)
        {
            przycisk.SetActive(false);
        }
        if (noc == 3 && !phone3.isPlaying)
        {
            przycisk.SetActive(false);
        }
        if (noc == 4 && !phone4.isPlaying)
        {
            przycisk.SetActive(false);
        }
        if (noc == 5 && !phone5.isPlaying)
        {
            przycisk.SetActive(false);
        }
    }
}

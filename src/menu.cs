/*
 * Main-menu handler for the saved night in zapis_gry.json. Start reads the night, capped at 6, or
 * creates a save set to night 1, and Update shows it on every frame. The continue and new-game
 * buttons fade the music, rewrite the save where needed and load build index 1 after 2.5 s.
 */
using System.IO;
using TMPro;
using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    string path;
    float noc;
    bool Pierwszy_raz;
    [SerializeField] private AudioSource muzyka, burza;
    [SerializeField] private GameObject panel, kaseta, ustawienia_menu, menu_menu, rozmazanie;
    [SerializeField] private TMP_Text noc_do_kontynuowania;
    private void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "zapis_gry.json");
    }
    void Start()
    {
        wczytaj();
    }
    void wczytaj()
    {
        if (File.Exists(path))
        {
            string konwersja = File.ReadAllText(path);
            ZapisGry dane = JsonUtility.FromJson<ZapisGry>(konwersja);
            noc = dane.Noc;
            Pierwszy_raz = dane.pierwszy_raz;
            // Only the value in memory is capped here; the file keeps a larger number until
            // kontynuuj rewrites it.
            if(noc > 6)
            {
                noc = 6;
            }
        }
        else
        {
            noc = 1;
            Pierwszy_raz = false;
            string json = JsonUtility.ToJson(new ZapisGry
            { Noc = 1, pierwszy_raz = false }
            , true);
            File.WriteAllText(path, json);
        }
    }
    public void kontynuuj()
    {
        StartCoroutine(wycisz());
        // A saved night of 0 goes through nowa_gra, which starts its own fade and load.
        if (noc == 0)
        {
            nowa_gra();
            return;
        }
        // Rereads the file instead of using noc, because noc was already capped at 6 and could
        // never be above it.
        if (JsonUtility.FromJson<ZapisGry>(File.ReadAllText(path)).Noc > 6)
        {
            string json = JsonUtility.ToJson(new ZapisGry
            { Noc = 6, pierwszy_raz = Pierwszy_raz }
            , true);
            File.WriteAllText(path, json);
        }
        if (noc < 1)
        {
            string json = JsonUtility.ToJson(new ZapisGry
            { Noc = 1, pierwszy_raz = Pierwszy_raz }
            , true);
            File.WriteAllText(path, json);
        }
        StartCoroutine(wczytaj_gre());
    }
    public void nowa_gra()
    {
        StartCoroutine(wycisz());
        StartCoroutine(wczytaj_gre());
        // The file is written at once, well before the load 2.5 s later, and pierwszy_raz is
        // carried over unchanged.
        string json = JsonUtility.ToJson(new ZapisGry
        { Noc = 1, pierwszy_raz = Pierwszy_raz }
        , true);
        File.WriteAllText(path, json);
    }
    System.Collections.IEnumerator wycisz()
    {
        while (true)
        {
            if(muzyka.volume == 0)
            {
                yield break;
            }
            // Subtracts a whole 1 every 0.1 s, so the fade is a single drop rather than a gradual
            // ramp. The loop ends only when the volume reads exactly 0.
            yield return new WaitForSeconds(0.1f);
            muzyka.volume -= 1;
        }
    }
    System.Collections.IEnumerator wczytaj_gre()
    {
        panel.SetActive(true);
        yield return new WaitForSeconds(1.5f);
        burza.Stop();
        kaseta.SetActive(true);
        yield return new WaitForSeconds(1f);
        SceneManager.LoadScene(1);
    }
    public void ustawienia()
    {
        ustawienia_menu.SetActive(true);
        menu_menu.SetActive(false);
        rozmazanie.SetActive(true);
    }
    public void wyjdz()
    {
        Application.Quit();
    }
    public void zglos_blad()
    {
        Application.OpenURL("mailto:support@gamestudio.example");
    }
    private void Update()
    {
        // Shows the value read at Start; for example, a saved 9 displays "Noc 6".
        noc_do_kontynuowania.text = "Noc " + noc.ToString();
    }
}

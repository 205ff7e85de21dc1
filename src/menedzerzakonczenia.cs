/*
 * Plays the ending sequence, then returns to build index 0 when Space is pressed. Start launches
 * the timed coroutine and reads the post-processing setting from ustawienia.json. After 1 s the
 * cassette hides and the camera and music start. After 16 s more the text appears, and Space is
 * accepted 2 s after that, 19 s in all.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.IO;

public class menedzerzakonczenia : MonoBehaviour {
    [SerializeField] private GameObject kamera, kaseta, panel, panel2, tekst, post_proccessing;
    [SerializeField] private AudioSource muzyka;
    bool mozna_wyjsc;
    string path2;
    private void Awake() {
        path2 = Path.Combine(Application.persistentDataPath, "ustawienia.json");
    }
    void Start() {
        StartCoroutine(zakoncz());
        ustawieniawczytaj();
    }
    bool postproccess;
    void ustawieniawczytaj() {
        if (File.Exists(path2)) {
            string konwersja = File.ReadAllText(path2);
            UstawieniaGry dane = JsonUtility.FromJson<UstawieniaGry>(konwersja);
            postproccess = dane.postpro;
        }
        else {
            postproccess = false;
        }
        zastosuj_ustawienia();
    }
    private void zastosuj_ustawienia() {
        // A true postpro value turns the post_proccessing object off; a false value, or a missing
        // settings file, turns it on.
        if (postproccess) {
            post_proccessing.SetActive(false);
        }
        else {
            post_proccessing.SetActive(true);
        }
    }
    System.Collections.IEnumerator zakoncz() {
        yield return new WaitForSeconds(1f);
        kaseta.SetActive(false);
        panel.GetComponent<Animator>().Play("ukryj");
        kamera.GetComponent<Animator>().Play("zakonczenie");
        muzyka.Play();
        yield return new WaitForSeconds(16f);
        tekst.SetActive(true);
        tekst.GetComponent<Animator>().Play("pokazsie");
        yield return new WaitForSeconds(2f);
        mozna_wyjsc = true;
    }
    private void Update() {
        if(!mozna_wyjsc) {
            return;
        }
        if(Input.GetKeyDown(KeyCode.Space)) {
            // Cleared at once, so repeated presses start only one return.
            mozna_wyjsc = false;
            StartCoroutine(powrot_do_menu());
        }
    }
    System.Collections.IEnumerator powrot_do_menu() {
        muzyka.Stop();
        kaseta.SetActive(true);
        panel2.SetActive(true);
        yield return new WaitForSeconds(1f);
        // Loads after the cassette and the second panel have been shown for 1 s.
        SceneManager.LoadScene(0);
    }
}

/*
 * Runs the security-camera mode and the Space-key flashlight for the scene. A click on this object
 * plays an opening animation and then shows camera 1 and the camera menu. The public button
 * methods set the static kamera_id to a value from 1 to 7, and a coroutine then shows only that
 * camera's view. zamknij_kamery hides every view and brings back the main camera. Holding Space
 * lights either the office or, with the cameras open, the current camera's _sw object, and reveals
 * four character sprites until the key is released. kamera_id and kamery_otwarte are static, so
 * other classes can read them.
 */
using UnityEngine;

public class menedzerkamer : MonoBehaviour {
    /// <summary>
    /// Set from the click until the opening animation ends. While it is true, Space does nothing,
    /// so no light is used up in the middle of the transition.
    /// </summary>
    bool stop;
    [SerializeField] private AudioSource latarka;
    [SerializeField] private GameObject swiatlo, ilosc_latarek, glowna_kamera;
    /// <summary>
    /// Only ever assigned the whole numbers 1 to 7, so the == comparisons on this float hold
    /// exactly. It keeps its value after the cameras close.
    /// </summary>
    public static float kamera_id;
    public static bool kamery_otwarte;
    [SerializeField] private GameObject menu_kamer, scena_cam, korytarz_cam, lazienka_cam, pokoj_zabaw_1_cam, pokoj_zabaw_1_2_cam, pokoj_zabaw_2_cam, pokoj_zabaw_2_2_cam, glowna_latarka;
    [SerializeField] private GameObject scena_sw, korytarz_sw, lazienka_sw, pokoj_zabaw_1_sw, pokoj_zabaw_1_2_sw, pokoj_zabaw_2_sw, pokoj_zabaw_2_2_sw;
    [SerializeField] private GameObject scena_ef, korytarz_ef, lazienka_ef, pokoj_zabaw_1_ef, pokoj_zabaw_1_2_ef, pokoj_zabaw_2_ef, pokoj_zabaw_2_2_ef;
    float aktywna_kamera_id;
    [SerializeField] private AudioSource glitch, ruch_kamery, zmiana_kamery;
    [SerializeField] private SpriteRenderer jacob, jakubka, smutas, goral;
    [SerializeField] private Sprite jacob_sprt, jakubka_sprt, smutas_sprt, goral_sprt, nic_sprt;
    /// <summary>
    /// These mouse callbacks need a collider on this object. swiatlo is turned off again by
    /// OnMouseExit and by the click.
    /// </summary>
    private void OnMouseOver() {
        swiatlo.SetActive(true);
    }
    private void OnMouseExit() {
        swiatlo.SetActive(false);
    }
    private void OnMouseUpAsButton() {
        // Ignores the click while the player is hiding, is checking either side, or a jumpscare is
        // playing.
        if (gracz.schowany || gracz.sprawdza_lewy || gracz.sprawdza_prawy || ruchpostaci.jumpscare_aktywny) {
            return;
        }
        swiatlo.SetActive(false);
        // stop is raised before the coroutine starts, so a Space press during its 0.9 s wait is
        // refused.
        stop = true;
        ilosc_latarek.SetActive(false);
        StartCoroutine(animacja_odpalania_kamer());
    }
    void Start() {
        // Static fields outlive scene loads, so the open flag is reset here. Every light and
        // character sprite also starts hidden.
        kamery_otwarte = false;
        glowna_latarka.SetActive(false);

        scena_sw.SetActive(false);
        korytarz_sw.SetActive(false);
        lazienka_sw.SetActive(false);
        pokoj_zabaw_1_sw.SetActive(false);
        pokoj_zabaw_1_2_sw.SetActive(false);
        pokoj_zabaw_2_sw.SetActive(false);
        pokoj_zabaw_2_2_sw.SetActive(false);

        jacob.sprite = nic_sprt;
        jakubka.sprite = nic_sprt;
        smutas.sprite = nic_sprt;
        goral.sprite = nic_sprt;
    }
    System.Collections.IEnumerator animacja_odpalania_kamer() {
        // Turns off any office or camera light and the sprites still lit from a held Space before
        // the view changes.
        glowna_latarka.SetActive(false);

        scena_sw.SetActive(false);
        korytarz_sw.SetActive(false);
        lazienka_sw.SetActive(false);
        pokoj_zabaw_1_sw.SetActive(false);
        pokoj_zabaw_1_2_sw.SetActive(false);
        pokoj_zabaw_2_sw.SetActive(false);
        pokoj_zabaw_2_2_sw.SetActive(false);

        jacob.sprite = nic_sprt;
        jakubka.sprite = nic_sprt;
        smutas.sprite = nic_sprt;
        goral.sprite = nic_sprt;

        glowna_kamera.GetComponent<Animator>().Play("odpalanie kamer");
        // Waits 0.9 s for the animation before swapping to camera 1. No other camera view is
        // turned off here, so this relies on zamknij_kamery having hidden all seven.
        yield return new WaitForSeconds(0.9f);
        glowna_kamera.SetActive(false);
        scena_cam.SetActive(true);
        scena_ef.GetComponent<Animator>().Play("kamera przejscie");
        // Opening always starts on camera 1, whatever kamera_id held when the cameras last closed.
        kamera_id = 1;
        kamery_otwarte = true;
        // Only from this point can Space light a camera.
        stop = false;
        menu_kamer.SetActive(true);
    }
    System.Collections.IEnumerator przelaczanie_kamer() {
        // Waits one frame and then reads kamera_id. If several buttons fire in the same frame,
        // every coroutine they started applies the last value set.
        yield return null;
        zmiana_kamery.Play();
        // Each branch enables exactly one of the seven views and plays the transition on its _ef
        // object. An id outside 1 to 7 changes nothing, but the switch sound above still plays.
        if(kamera_id == 1) {
            scena_cam.SetActive(true);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(false);
            scena_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 2) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(true);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(false);
            korytarz_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 3) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(true);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(false);
            lazienka_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 4) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(true);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(false);
            pokoj_zabaw_1_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 5) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(true);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(false);
            pokoj_zabaw_1_2_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 6) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(true);
            pokoj_zabaw_2_2_cam.SetActive(false);
            pokoj_zabaw_2_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
        if(kamera_id == 7) {
            scena_cam.SetActive(false);
            korytarz_cam.SetActive(false);
            lazienka_cam.SetActive(false);
            pokoj_zabaw_1_cam.SetActive(false);
            pokoj_zabaw_1_2_cam.SetActive(false);
            pokoj_zabaw_2_cam.SetActive(false);
            pokoj_zabaw_2_2_cam.SetActive(true);
            pokoj_zabaw_2_2_ef.GetComponent<Animator>().Play("kamera przejscie");
        }
    }
    /// <summary>
    /// Each button method returns early when its camera is already shown, so pressing it again
    /// plays no sound or transition. Past 4 the numbers do not follow the method names:
    /// pokoj_zabaw_2 sets 5 (pokoj_zabaw_1_2_cam), pokoj_zabaw_3 sets 6 and pokoj_zabaw_4 sets 7.
    /// </summary>
    public void scena() {
        if(kamera_id == 1) {
            return;
        }
        kamera_id = 1;
        StartCoroutine(przelaczanie_kamer());
    }
    public void korytarz() {
        if (kamera_id == 2) {
            return;
        }
        kamera_id = 2;
        StartCoroutine(przelaczanie_kamer());
    }
    public void lazienka() {
        if (kamera_id == 3) {
            return;
        }
        kamera_id = 3;
        StartCoroutine(przelaczanie_kamer());
    }
    public void pokoj_zabaw_1() {
        if (kamera_id == 4) {
            return;
        }
        kamera_id = 4;
        StartCoroutine(przelaczanie_kamer());
    }
    public void pokoj_zabaw_2() {
        if (kamera_id == 5) {
            return;
        }
        kamera_id = 5;
        StartCoroutine(przelaczanie_kamer());
    }
    public void pokoj_zabaw_3() {
        if (kamera_id == 6) {
            return;
        }
        kamera_id = 6;
        StartCoroutine(przelaczanie_kamer());
    }
    public void pokoj_zabaw_4() {
        if (kamera_id == 7) {
            return;
        }
        kamera_id = 7;
        StartCoroutine(przelaczanie_kamer());
    }
    /// <summary>
    /// Hides all seven views and the sprites, then plays the closing animation on the restored main
    /// camera and shows ilosc_latarek again. kamera_id is left as it is, because reopening resets
    /// it to 1.
    /// </summary>
    public void zamknij_kamery() {
        kamery_otwarte = false;
        menu_kamer.SetActive(false);
        scena_cam.SetActive(false);
        korytarz_cam.SetActive(false);
        lazienka_cam.SetActive(false);
        pokoj_zabaw_1_cam.SetActive(false);
        pokoj_zabaw_1_2_cam.SetActive(false);
        pokoj_zabaw_2_cam.SetActive(false);
        pokoj_zabaw_2_2_cam.SetActive(false);

        jacob.sprite = nic_sprt;
        jakubka.sprite = nic_sprt;
        smutas.sprite = nic_sprt;
        goral.sprite = nic_sprt;

        glowna_kamera.SetActive(true);
        glowna_kamera.GetComponent<Animator>().Play("wylaczanie kamer");
        ilosc_latarek.SetActive(true);
    }
    private void Update() {
        // While the player is hiding, the sprites and the office light are forced off every frame,
        // overriding a held Space.
        if(gracz.schowany) {
            jacob.sprite = nic_sprt;
            jakubka.sprite = nic_sprt;
            smutas.sprite = nic_sprt;
            goral.sprite = nic_sprt;
            glowna_latarka.SetActive(false);
        }
        if (Input.GetKeyDown(KeyCode.Space)) {
            // The light needs at least one charge in stats.latarki; zero or a negative count
            // refuses it.
            if (stats.latarki == 0 || stats.latarki < 0) {
                return;
            }
            if (gracz.schowany || gracz.sprawdza_prawy || gracz.sprawdza_lewy) {
                return;
            }
            if (stop) {
                return;
            }
            latarka.Play();
            // The four character sprites appear whenever the light fires, with the cameras open or
            // closed.
            jacob.sprite = jacob_sprt;
            jakubka.sprite = jakubka_sprt;
            smutas.sprite = smutas_sprt;
            goral.sprite = goral_sprt;

            // Only the office light spends a charge. With 3 charges, a press with the cameras
            // closed leaves 2, while lighting a camera costs nothing.
            if (!kamery_otwarte && !gracz.schowany && !gracz.sprawdza_prawy && !gracz.sprawdza_lewy) {
                glowna_latarka.SetActive(true);
                stats.latarki--;
            }
            // With the cameras open, only the _sw light of the camera matching kamera_id turns on.
            if(kamery_otwarte && kamera_id == 1) {
                scena_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 2) {
                korytarz_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 3) {
                lazienka_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 4) {
                pokoj_zabaw_1_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 5) {
                pokoj_zabaw_1_2_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 6) {
                pokoj_zabaw_2_sw.SetActive(true);
            }
            if (kamery_otwarte && kamera_id == 7) {
                pokoj_zabaw_2_2_sw.SetActive(true);
            }
        }
        // Releasing Space turns every light off and blanks the sprites, whatever was lit.
        if (Input.GetKeyUp(KeyCode.Space)) {
            glowna_latarka.SetActive(false);

            scena_sw.SetActive(false);
            korytarz_sw.SetActive(false);
            lazienka_sw.SetActive(false);
            pokoj_zabaw_1_sw.SetActive(false);
            pokoj_zabaw_1_2_sw.SetActive(false);
            pokoj_zabaw_2_sw.SetActive(false);
            pokoj_zabaw_2_2_sw.SetActive(false);

            jacob.sprite = nic_sprt;
            jakubka.sprite = nic_sprt;
            smutas.sprite = nic_sprt;
            goral.sprite = nic_sprt;
        }
    }
}

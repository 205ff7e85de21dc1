/*
 * Drives a settings menu. Three tab buttons pick which settings panel is visible, and UI callbacks
 * apply dropdown, toggle and slider values to QualitySettings, Screen, AudioListener and a
 * post-processing object. Every apply method then calls zapisz, which copies all controls into an
 * UstawieniaGry and writes it as JSON to ustawienia.json in persistentDataPath. Awake sets the
 * path and Start opens the graphics tab. Start then calls wczytaj, which restores and reapplies
 * the saved settings or, when no file exists, writes the current control values as the file.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using System;
using System.IO;
using Discord;

/// <summary>
/// Holds the settings as dropdown indices, toggle states and the slider value, not as the resulting
/// resolutions or quality levels.
/// </summary>
[System.Serializable]
public class UstawieniaGry
{
    public float musicVolume;
    public int jakoscTekstur;
    public int jakoscCieni;
    public int antiAliasing;
    public int rozdzielczosc;
    public bool fullscreen;
    public bool slabejumpscary;
    public bool postpro;

}
public class ustawienia : MonoBehaviour
{
    public Image przycisk_grafiki;
    public Image przycisk_dzwieku;
    public Image przycisk_dodatkowych;

    [SerializeField] private GameObject ustawienia_dzwieku;
    [SerializeField] private GameObject ustawienia_grafiki;
    [SerializeField] private GameObject ustawienia_dodatkowe;

    [SerializeField] private GameObject ustawienia_menu;
    [SerializeField] private GameObject menu_menu;
    [SerializeField] private GameObject rozmazanie;
    [SerializeField] private GameObject postprocces;

    [SerializeField] private Slider volumeslider;

    [SerializeField] private TMP_Dropdown jakosctekstur;
    [SerializeField] private TMP_Dropdown antilesing;
    [SerializeField] private TMP_Dropdown jakosccieni;
    [SerializeField] private TMP_Dropdown rozdzielczosc;
    [SerializeField] private Toggle fullscreen;
    [SerializeField] private Toggle slbj;
    [SerializeField] private Toggle post_proccesing;

    private float jakoscte;
    /// <summary>
    /// Static, so every instance shares one path; Awake must run before wczytaj or zapisz use it.
    /// </summary>
    public static string path;

    private void Start()
    {
        grafika();
        wczytaj();
    }


    void Awake()
    {
        path = Path.Combine(Application.persistentDataPath, "ustawienia.json");
    }

    /// <summary>
    /// The selected tab button turns black, the other two turn grey at 0.4, and only the matching
    /// panel stays active; dzwiek and dodatkowe follow the same pattern.
    /// </summary>
    public void grafika()
    {
        przycisk_grafiki.color = new Color(0, 0, 0);
        przycisk_dzwieku.color = new Color(.4f, .4f, .4f);
        przycisk_dodatkowych.color = new Color(.4f, .4f, .4f);

        ustawienia_grafiki.SetActive(true);
        ustawienia_dzwieku.SetActive(false);
        ustawienia_dodatkowe.SetActive(false);

    }

    public void dzwiek()
    {
        przycisk_dzwieku.color = new Color(0, 0, 0);
        przycisk_grafiki.color = new Color(.4f, .4f, .4f);
        przycisk_dodatkowych.color = new Color(.4f, .4f, .4f);

        ustawienia_grafiki.SetActive(false);
        ustawienia_dzwieku.SetActive(true);
        ustawienia_dodatkowe.SetActive(false);
    }



    public void dodatkowe()
    {
        przycisk_dodatkowych.color = new Color(0, 0, 0);
        przycisk_dzwieku.color = new Color(.4f, .4f, .4f);
        przycisk_grafiki.color = new Color(.4f, .4f, .4f);

        ustawienia_grafiki.SetActive(false);
        ustawienia_dzwieku.SetActive(false);
        ustawienia_dodatkowe.SetActive(true);
    }
    public void jakoscteksturzmien()
    {
        // The dropdown index becomes the mipmap limit: 0 keeps full-size textures and each step
        // drops one more mip level, so 2 uses quarter-size textures. An index outside 0–3 changes
        // nothing but is still saved.
        if (jakosctekstur.value == 0)
        {
            QualitySettings.globalTextureMipmapLimit = 0;
        }
        if (jakosctekstur.value == 1)
        {
            QualitySettings.globalTextureMipmapLimit = 1;
        }
        if (jakosctekstur.value == 2)
        {
            QualitySettings.globalTextureMipmapLimit = 2;
        }
        if (jakosctekstur.value == 3)
        {
            QualitySettings.globalTextureMipmapLimit = 3;
        }

        zapisz();
    }

    /// <summary>
    /// Maps indices 0–7 to a fixed list of sizes, for example 3 → 1280×720, using the fullscreen
    /// toggle for the mode. Any other index only saves.
    /// </summary>
    public void rozdzieloczscustaw()
    {
        if (rozdzielczosc.value == 0)
        {
            Screen.SetResolution(1920, 1080, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 1)
        {
            Screen.SetResolution(1600, 900, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 2)
        {
            Screen.SetResolution(1366, 768, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 3)
        {
            Screen.SetResolution(1280, 720, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 4)
        {
            Screen.SetResolution(1024, 768, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 5)
        {
            Screen.SetResolution(800, 600, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 6)
        {
            Screen.SetResolution(640, 480, fullscreen.isOn);
        }

        if (rozdzielczosc.value == 7)
        {
            Screen.SetResolution(320, 240, fullscreen.isOn);
        }

        zapisz();
    }


    /// <summary>
    /// Sets Screen.fullScreen to match the toggle.
    /// </summary>
    public void Fullscreen()
    {
        if ((fullscreen.isOn))
        {
            Screen.fullScreen = true;
        }
        else
        {
            Screen.fullScreen = false;
        }
        zapisz();
    }

    /// <summary>
    /// AudioListener.volume is the global volume of all audio, so this slider sets the master
    /// volume even though the saved field is named musicVolume.
    /// </summary>
    public void ZmienGlosnosc()
    {
        AudioListener.volume = volumeslider.value;
        zapisz();
    }


    /// <summary>
    /// Setting a control's value here may also fire any change callbacks wired to it in the
    /// inspector.
    /// </summary>
    private void wczytaj()
    {
       

        if (File.Exists(path))
        {
            // Odczytaj dane z pliku
            string json = File.ReadAllText(path);
            UstawieniaGry data = JsonUtility.FromJson<UstawieniaGry>(json);

            // Zastosuj wczytane ustawienia
            volumeslider.value = data.musicVolume;
            // All controls are restored before any apply method runs. Each apply method calls
            // zapisz, which reads every control, so applying earlier would write half-restored
            // values back to the file.
            jakosctekstur.value = data.jakoscTekstur;
            jakosccieni.value = data.jakoscCieni;
            antilesing.value = data.antiAliasing;
            rozdzielczosc.value = data.rozdzielczosc;
            fullscreen.isOn = data.fullscreen;
            slbj.isOn = data.slabejumpscary;
            post_proccesing.isOn = data.postpro;

            // Zastosuj zmiany (wywoła funkcje zmieniające jakość i rozdzielczość)
            rozdzieloczscustaw();
            zmienjakosccieni();
            zmienjakoscmodeli();
            jakoscteksturzmien();
            post();
            // Together the six apply calls rewrite the file six times with the same restored
            // values.
            Fullscreen();
        }
        else
        {
            // Jeśli plik nie istnieje, zapisz domyślne ustawienia
            zapisz();
        }
    }

    /// <summary>
    /// zapisz takes values from the controls, not from the current QualitySettings or Screen state.
    /// With no file present, it saves whatever the controls show at startup without applying it.
    /// </summary>
    private void zapisz()
    {
        // Zbieramy dane do zapisania
        UstawieniaGry data = new UstawieniaGry

        {
            musicVolume = volumeslider.value,
            jakoscTekstur = jakosctekstur.value,
            jakoscCieni = jakosccieni.value,
            antiAliasing = antilesing.value,
            rozdzielczosc = rozdzielczosc.value,
            fullscreen = fullscreen.isOn,
            slabejumpscary = slbj.isOn,
            postpro = post_proccesing.isOn
        };



        string json = JsonUtility.ToJson(data, true);


        // WriteAllText replaces the whole file on every call.
        File.WriteAllText(path, json);



    }


    /// <summary>
    /// Index 0 is the highest shadow resolution (VeryHigh) and 3 the lowest (Low).
    /// </summary>
    public void zmienjakosccieni()
    {
        if (jakosccieni.value == 0)
        {
            QualitySettings.shadowResolution = ShadowResolution.VeryHigh;
        }

        if (jakosccieni.value == 1)
        {
            QualitySettings.shadowResolution = ShadowResolution.High;
        }

        if (jakosccieni.value == 2)
        {
            QualitySettings.shadowResolution = ShadowResolution.Medium;
        }

        if (jakosccieni.value == 3)
        {
            QualitySettings.shadowResolution = ShadowResolution.Low;
        }
        zapisz();
    }

    /// <summary>
    /// Despite its name, this sets multisample anti-aliasing from the antilesing dropdown: 0 → 8x,
    /// 1 → 4x, 2 → 2x, 3 → 0.
    /// </summary>
    public void zmienjakoscmodeli()
    {

        if (antilesing.value == 0)
        {
            QualitySettings.antiAliasing = 8;
        }
        if (antilesing.value == 1)
        {
            QualitySettings.antiAliasing = 4;
        }
        if (antilesing.value == 2)
        {
            QualitySettings.antiAliasing = 2;
        }
        if (antilesing.value == 3)
        {
            QualitySettings.antiAliasing = 0;
        }
        zapisz();

    }

    /// <summary>
    /// The weak-jumpscare toggle is only saved here; this class applies no other effect from it.
    /// </summary>
    public void slabe_jumpscery()
    {
        zapisz();
    }

    public void zamknij_ustawienia()
    {
        rozmazanie.SetActive(false);
        ustawienia_menu.SetActive(false);
        menu_menu.SetActive(true);
    }
    /// <summary>
    /// When the toggle is on, the postprocces object is deactivated, and when it is off the object
    /// is activated.
    /// </summary>
    public void post()
    {
        if (post_proccesing.isOn)
        {
            postprocces.SetActive(false);
        }
        else
        {
            postprocces.SetActive(true);
        }
        zapisz();
    }

}

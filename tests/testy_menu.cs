/*
 * Checks the main menu scene, index 0 of Program.sceny: the night label read from the save file,
 * continuing and starting a game, the settings tabs and the widgets they apply and save, quitting
 * and the bug-report link. Each test starts afresh through gra.wlacz with its own save and
 * settings text. It then drives the scene with typed commands and reads the timed lines in
 * Silnik.dziennik or the JSON files the scene writes. Times follow from the frame count: wlacz's
 * first frame is 0.0, each command runs one 0.1 s frame, and a method called by click writes its
 * lines at that frame's time.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Xunit;
using static gra;

public class testy_menu
{
    /// <summary>
    /// A missing save gives night 1 and a file holding 1. Night 9 is shown as "Noc 6" while the
    /// file still holds 9, so only the label is clamped.
    /// </summary>
    [Theory]
    [InlineData(null, "Noc 1", 1f)]
    [InlineData("""{"Noc": 4}""", "Noc 4", 4f)]
    [InlineData("""{"Noc": 9}""", "Noc 6", 9f)]
    public void etykieta_pokazuje_zapisana_noc(string zapis, string etykieta, float w_pliku)
    {
        wlacz(0, zapis);
        Assert.True(widac("[0.0] noc_do_kontynuowania text " + etykieta));
        Assert.Equal(w_pliku, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
    }

    [Fact]
    public void kontynuuj_wycisza_muzyke_i_laduje_noc()
    {
        wlacz(0, """{"Noc": 3}""");
        // AudioSource.Stop writes a line only while the source is playing, so the storm sound is
        // started first to make its "stops" line appear.
        GameObject.Find("burza").GetComponent<AudioSource>().Play();
        // The click runs at 0.1, and wait 4 covers frames 0.2 to 4.1. The night scene loaded at
        // 2.6 shows its intro at 4.1, 1.5 s after the load, the same offset testy_nocy sees from a
        // load at 0.0.
        graj("click menu.kontynuuj", "wait 4");
        Assert.True(widac("[0.1] panel shown"));
        Assert.True(widac("[0.2] muzyka volume 0"));
        Assert.True(widac("[1.6] burza stops"));
        Assert.True(widac("[1.6] kaseta shown"));
        Assert.True(widac("[2.6] scene 1"));
        Assert.True(widac("[4.1] noc_intro text Noc 3"));
    }

    [Theory]
    [InlineData("""{"Noc": 0}""")]
    [InlineData("""{"Noc": 0.5}""")]
    public void kontynuuj_bez_postepu_zaczyna_noc_1(string zapis)
    {
        // Both 0 and the fraction 0.5 count as no progress: the file is rewritten to 1 and the
        // night scene still loads at 2.6.
        wlacz(0, zapis);
        graj("click menu.kontynuuj", "wait 3");
        Assert.Equal(1f, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
        Assert.True(widac("[2.6] scene 1"));
    }

    [Fact]
    public void nowa_gra_wraca_do_nocy_1()
    {
        wlacz(0, """{"Noc": 5, "pierwszy_raz": true}""");
        graj("click menu.nowa_gra", "wait 3");
        // A new game writes night 1 but keeps pierwszy_raz as the save had it.
        Assert.Equal(1f, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
        Assert.True(plik("zapis_gry.json").GetProperty("pierwszy_raz").GetBoolean());
        Assert.True(widac("[2.6] scene 1"));
    }

    [Fact]
    public void ustawienia_otwieraja_sie_i_zamykaja()
    {
        wlacz(0);
        graj("click menu.ustawienia");
        Assert.True(aktywny("ustawienia_menu") && aktywny("rozmazanie") && !aktywny("menu_menu"));
        graj("click ustawienia.zamknij_ustawienia");
        Assert.True(!aktywny("ustawienia_menu") && !aktywny("rozmazanie") && aktywny("menu_menu"));
    }

    [Fact]
    public void zakladka_pokazuje_tylko_swoj_panel()
    {
        wlacz(0);
        string[] zakladki = { "dzwiek", "dodatkowe", "grafika" };
        string[] panele = { "ustawienia_dzwieku", "ustawienia_dodatkowe", "ustawienia_grafiki" };
        string[] przyciski = { "przycisk_dzwieku", "przycisk_dodatkowych", "przycisk_grafiki" };
        for (int i = 0; i < 3; i++)
        {
            graj("click ustawienia." + zakladki[i]);
            for (int j = 0; j < 3; j++)
            {
                // For each chosen tab, only its own panel is active. Its button turns black while
                // the other two stay 0.4 grey; Color compares field by field, so the grey must
                // match exactly.
                Assert.Equal(i == j, aktywny(panele[j]));
                Color kolor = GameObject.Find(przyciski[j]).GetComponent<Image>().color;
                Assert.Equal(i == j ? new Color(0, 0, 0) : new Color(.4f, .4f, .4f), kolor);
            }
        }
    }

    [Fact]
    public void ustawienia_grafiki_sa_stosowane_i_zapisane()
    {
        wlacz(0);
        // Each set and click takes one frame from 0.1, so each applied setting is written at the
        // time of its click: 0.2, 0.5, 0.7, 0.9 and 1.1.
        graj("set jakosctekstur 2", "click ustawienia.jakoscteksturzmien",
            "set fullscreen true", "set rozdzielczosc 7", "click ustawienia.rozdzieloczscustaw",
            "set fullscreen false", "click ustawienia.Fullscreen",
            "set jakosccieni 1", "click ustawienia.zmienjakosccieni",
            "set antilesing 3", "click ustawienia.zmienjakoscmodeli");
        Assert.True(widac("[0.2] texture mipmap limit 2"));
        Assert.True(widac("[0.5] resolution 320x240 fullscreen"));
        Assert.True(widac("[0.7] fullscreen False"));
        Assert.True(widac("[0.9] shadow resolution High"));
        Assert.True(widac("[1.1] anti-aliasing 0"));
        // The file keeps the widget values, 1 for shadows and 3 for anti-aliasing, not the High
        // and 0 that were applied.
        var dane = plik("ustawienia.json");
        Assert.Equal(2, dane.GetProperty("jakoscTekstur").GetInt32());
        Assert.Equal(7, dane.GetProperty("rozdzielczosc").GetInt32());
        Assert.False(dane.GetProperty("fullscreen").GetBoolean());
        Assert.Equal(1, dane.GetProperty("jakoscCieni").GetInt32());
        Assert.Equal(3, dane.GetProperty("antiAliasing").GetInt32());
    }

    [Fact]
    public void glosnosc_jest_ustawiona_i_zapisana()
    {
        wlacz(0);
        graj("set volumeslider 0.4", "click ustawienia.ZmienGlosnosc");
        // AudioListener.volume is static, and wlacz does not reset it, so the value read here is
        // the one this click set.
        Assert.Equal(0.4f, AudioListener.volume);
        Assert.Equal(0.4f, plik("ustawienia.json").GetProperty("musicVolume").GetSingle());
    }

    [Fact]
    public void dodatkowe_ustawienia_sa_zapisane()
    {
        wlacz(0);
        graj("set slbj true", "click ustawienia.slabe_jumpscery");
        Assert.True(plik("ustawienia.json").GetProperty("slabejumpscary").GetBoolean());
        graj("set post_proccesing false", "click ustawienia.post");
        // The post-processing object is shown while the toggle is off and hidden while it is on.
        // The saved flag follows the toggle.
        Assert.True(aktywny("postprocces"));
        graj("set post_proccesing true", "click ustawienia.post");
        Assert.False(aktywny("postprocces"));
        Assert.True(plik("ustawienia.json").GetProperty("postpro").GetBoolean());
    }

    [Fact]
    public void zapisane_ustawienia_wypelniaja_widzety_i_sa_stosowane()
    {
        wlacz(0, ustawienia: """
            {"musicVolume": 0.7, "jakoscTekstur": 1, "jakoscCieni": 3, "antiAliasing": 2,
             "rozdzielczosc": 5, "fullscreen": true, "slabejumpscary": true, "postpro": true}
            """);
        // Saved values are put into the widgets and applied during Start, before the first frame,
        // so their lines carry 0.0. Dropdown index 5 gives 800x600 here, where index 7 gave
        // 320x240 above.
        Assert.Equal(0.7f, GameObject.Find("volumeslider").GetComponent<Slider>().value);
        Assert.Equal(5, GameObject.Find("rozdzielczosc").GetComponent<TMP_Dropdown>().value);
        Assert.True(GameObject.Find("slbj").GetComponent<Toggle>().isOn);
        Assert.True(widac("[0.0] resolution 800x600 fullscreen"));
        Assert.True(widac("[0.0] shadow resolution Low"));
        Assert.True(widac("[0.0] anti-aliasing 2"));
        Assert.True(widac("[0.0] texture mipmap limit 1"));
        Assert.True(widac("[0.0] fullscreen True"));
        Assert.False(aktywny("postprocces"));
    }

    [Fact]
    public void bez_pliku_ustawien_zapisane_sa_domyslne()
    {
        // Without a settings file, the scene writes one with defaults at start: resolution index 0
        // and post-processing off.
        wlacz(0);
        var dane = plik("ustawienia.json");
        Assert.Equal(0, dane.GetProperty("rozdzielczosc").GetInt32());
        Assert.False(dane.GetProperty("postpro").GetBoolean());
    }

    [Fact]
    public void wyjdz_konczy_gre()
    {
        wlacz(0);
        graj("click menu.wyjdz");
        // Quit sets Silnik.zakonczony, which ends Program.Main's loop; the next wlacz clears it.
        Assert.True(Silnik.zakonczony);
        Assert.True(widac("[0.1] quit"));
    }

    [Fact]
    public void zglos_blad_otwiera_poczte()
    {
        wlacz(0);
        graj("click menu.zglos_blad");
        // The bug-report button opens a mail link, which is written out as an "open" line in the
        // click's frame.
        Assert.True(widac("[0.1] open mailto:support@gamestudio.example"));
    }
}

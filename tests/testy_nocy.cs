/*
 * Checks the night scene, index 1 of Program.sceny: its intro, clock and flashlight count, the
 * phone call, the camera monitor, hiding and looking, the flashlight, the monsters' approach and
 * attacks, jumpscares with the restart that follows, Escape back to the menu, and a night's end.
 * Each test starts the scene at 0.0 with its own save and settings through gra.wlacz and plays
 * typed commands. wait N runs N/0.1 frames, so a logged moment is the number of frames before it
 * times 0.1. Several tests hold S to hide over the attack at 211.5, which jumpscare_i_restart sees
 * when the player does nothing.
 */
using System.Linq;
using UnityEngine;
using Xunit;
using static gra;

public class testy_nocy
{
    [Fact]
    public void poczatek_nocy_pokazuje_intro()
    {
        wlacz(1, """{"Noc": 3}""", """{"postpro": true}""");
        // A placeholder starts inactive, and SetActive writes a line only on a change. The
        // cassette is therefore shown here so that the scene hiding it at 1.0 appears as a line.
        GameObject.Find("kaseta").SetActive(true);
        graj("wait 2");
        Assert.True(widac("[1.0] kaseta hidden"));
        Assert.True(widac("[1.0] panel animation ukryj"));
        Assert.True(widac("[1.0] ambience plays"));
        Assert.True(widac("[1.0] tutorial1 animation tutorial1") && widac("[1.0] tutorial2 animation tutorial2") && widac("[1.0] tutorial3 animation tutorial3"));
        Assert.True(widac("[1.5] noc_intro shown"));
        Assert.True(widac("[1.5] noc_intro text Noc 3"));
        Assert.True(widac("[1.5] muzyka_intro_noc plays"));
        // With postpro true, post_proccessing stays hidden. Without settings it is shown at 0.0,
        // as the next test checks.
        Assert.False(aktywny("post_proccessing"));
    }

    [Fact]
    public void bez_zapisu_i_ustawien_gra_zaczyna_noc_1()
    {
        wlacz(1);
        graj("wait 2");
        Assert.Equal(1f, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
        Assert.True(widac("[0.0] post_proccessing shown"));
        Assert.True(widac("[1.5] noc_intro text Noc 1"));
    }

    [Theory]
    [InlineData("""{"Noc": 0}""", "Noc 1", true)]
    [InlineData("""{"Noc": 9}""", "Noc 6", false)]
    public void noc_spoza_zakresu_jest_przycieta(string zapis, string intro, bool telefon)
    {
        // Night 0 is raised to 1 and gets night 1's phone call. Night 9 is shown as 6, with no
        // call and no mute button.
        wlacz(1, zapis);
        graj("wait 2");
        Assert.True(widac("[1.5] noc_intro text " + intro));
        Assert.Equal(telefon, bylo("phone1 plays"));
        Assert.Equal(telefon, bylo("przycisk shown"));
    }

    [Theory]
    [InlineData(2, "40")]
    [InlineData(9, "15")]
    public void zegar_i_latarki(int noc, string latarki)
    {
        wlacz(1, "{\"Noc\": " + noc + "}");
        // wait 60.1 runs 601 frames, 0.1 to 60.1, and the clock turns to 1 AM on the last of them.
        // Night 2 starts with 40 flashlight charges and night 9 with 15.
        graj("wait 60.1");
        Assert.True(widac("[0.0] latarki_text text " + latarki));
        Assert.True(widac("[0.0] godzina_text text 0 AM"));
        Assert.True(widac("[60.1] godzina_text text 1 AM"));
    }

    [Fact]
    public void telefon_gra_i_mozna_go_wyciszyc()
    {
        wlacz(1, """{"Noc": 2}""");
        graj("wait 1");
        Assert.True(widac("[1.0] phone2 plays"));
        Assert.True(widac("[1.0] przycisk shown"));
        // Muting at 1.1 plays the mute sound, stops the call and hides the button, all in the same
        // frame.
        graj("click phonemenager.wycisz_phone");
        Assert.True(widac("[1.1] wycisz plays"));
        Assert.True(widac("[1.1] phone2 stops"));
        Assert.True(widac("[1.1] przycisk hidden"));
    }

    [Fact]
    public void monitor_kamer_otwiera_sie_przelacza_i_zamyka()
    {
        wlacz(1);
        // "over" makes frame 0.1 send OnMouseOver, "exit" sends OnMouseExit at 0.2, and "click"
        // sends OnMouseUpAsButton at 0.3. wait 1 then covers 0.4 to 1.3, and the monitor is up at
        // 1.2, 0.9 s after the click.
        graj("mouse menedzerkamer over", "mouse menedzerkamer exit", "mouse menedzerkamer click", "wait 1");
        Assert.True(widac("[0.1] swiatlo shown"));
        Assert.True(widac("[0.2] swiatlo hidden"));
        Assert.True(widac("[0.3] glowna_kamera animation odpalanie kamer"));
        Assert.True(widac("[1.2] scena_cam shown") && widac("[1.2] menu_kamer shown"));
        graj("click menedzerkamer.korytarz", "click menedzerkamer.korytarz");
        Assert.True(widac("[1.5] zmiana_kamery plays"));
        Assert.True(widac("[1.5] scena_cam hidden") && widac("[1.5] korytarz_cam shown"));
        Assert.True(widac("[1.5] korytarz_ef animation kamera przejscie"));
        // Two clicks on the same camera, at 1.4 and 1.5, give only one switching sound in the
        // whole log.
        Assert.Single(Silnik.dziennik, linia => linia.EndsWith("zmiana_kamery plays"));
        graj("click menedzerkamer.zamknij_kamery");
        Assert.True(widac("[1.6] korytarz_cam hidden") && widac("[1.6] menu_kamer hidden"));
        Assert.True(widac("[1.6] glowna_kamera animation wylaczanie kamer"));
    }

    [Fact]
    public void monitor_odmawia_gdy_gracz_sie_chowa()
    {
        wlacz(1);
        // While S is held, a click on the monitor starts no opening animation.
        graj("press S", "mouse menedzerkamer click", "wait 1");
        Assert.False(bylo("glowna_kamera animation odpalanie kamer"));
    }

    [Fact]
    public void latarka_w_biurze_i_na_monitorze()
    {
        wlacz(1);
        graj("press Space");
        Assert.True(widac("[0.1] glowna_latarka shown") && widac("[0.1] latarka plays"));
        Assert.True(widac("[0.1] jacob sprite jacob_sprt"));
        // One press of Space spends one charge. The light used on the monitor at 1.5 lights only
        // the watched camera and leaves the count at 49.
        Assert.Equal(49, stats.latarki);
        graj("release Space");
        Assert.True(widac("[0.2] glowna_latarka hidden") && widac("[0.2] jacob sprite nic_sprt"));
        graj("mouse menedzerkamer click", "wait 1", "click menedzerkamer.lazienka", "press Space");
        Assert.True(widac("[1.5] lazienka_sw shown"));
        Assert.False(bylo("scena_sw shown"));
        Assert.Equal(49, stats.latarki);
    }

    [Theory]
    [InlineData("set stats.latarki 0")]
    [InlineData("press S")]
    [InlineData("press A")]
    [InlineData("mouse menedzerkamer click")]
    public void latarka_odmawia(string komenda)
    {
        wlacz(1);
        // Each case takes a frame before Space is pressed: no charges left, hiding, looking left,
        // or the monitor being opened.
        graj(komenda, "press Space");
        Assert.False(bylo("latarka plays"));
        Assert.False(aktywny("glowna_latarka"));
    }

    [Fact]
    public void gracz_chowa_sie_i_rozglada_chyba_ze_monitor_otwarty()
    {
        wlacz(1);
        // S wins over A, and A takes over once S is released. D counts only while neither is held.
        // With the monitor open, S is ignored.
        graj("press S", "press A");
        Assert.True(gracz.schowany && !gracz.sprawdza_lewy);
        graj("release S");
        Assert.True(gracz.sprawdza_lewy && !gracz.schowany);
        graj("release A", "press D");
        Assert.True(gracz.sprawdza_prawy);
        graj("release D", "mouse menedzerkamer click", "wait 1", "press S");
        Assert.False(gracz.schowany);
    }

    [Fact]
    public void potwory_dochodza_do_biura()
    {
        wlacz(1);
        // A default Vector3 is all zeros, so a non-zero position here shows that jacob's position
        // was taken from jacob_poz_1.
        GameObject.Find("jacob_poz_1").transform.position = new Vector3(1, 2, 3);
        // wait 211 ends at 211.0. S is then held from 211.1 until its release at 212.2, covering
        // the attack due at 211.5. wait 70 runs 212.3 to 282.2 and reaches the second monster's
        // attack at 281.5.
        graj("wait 211", "press S", "wait 1", "release S");
        Assert.False(bylo("jumpscare_jakub_objekt shown"));
        Assert.Equal(new Vector3(1, 2, 3), GameObject.Find("jacob").transform.position);
        graj("wait 70");
        Assert.True(widac("[281.5] jumpscare_jakubka_objekt shown"));
    }

    [Theory]
    [InlineData("smutas_wylaczony", "[71.5] gornik_w_wentach shown", "[81.5] jumpscare_goral_objekt shown")]
    [InlineData("goral_wylaczony", "[121.5] smutas_w_wentach shown", "[136.5] jumpscare_smutas_objekt shown")]
    public void potwory_z_wentylacji_zawsze_atakuja(string wylaczony, string w_wentach, string jumpscare)
    {
        wlacz(1, """{"Noc": 6}""");
        // On night 6, three of the four monsters are switched off and S is held from 0.4 to the
        // end at 140.4. The remaining vent monster still attacks: 10 s after reaching the vents in
        // one case and 15 s in the other.
        graj("set ruchpostaci.jakub_wylaczony true", "set ruchpostaci.jakubka_wylaczona true",
            "set ruchpostaci." + wylaczony + " true", "press S", "wait 140");
        Assert.True(widac(w_wentach));
        Assert.True(widac(jumpscare));
    }

    [Fact]
    public void ruch_na_ogladanej_kamerze_daje_zaklocenia()
    {
        wlacz(1);
        // The monitor is clicked at 0.1, wait 1 runs to 1.1, and the bathroom camera is chosen at
        // 1.2. Its transition effect and the glitch sound follow at 1.5.
        graj("mouse menedzerkamer click", "wait 1", "click menedzerkamer.lazienka", "wait 1");
        Assert.True(widac("[1.5] lazienka_ef animation kamera przejscie"));
        Assert.True(widac("[1.5] glitch plays"));
    }

    [Fact]
    public void jumpscare_i_restart()
    {
        wlacz(1);
        // wait 211.5 runs 2115 frames and ends exactly at the attack. Assert.Single then checks
        // that only one jumpscare sound starts at that moment.
        graj("wait 211.5");
        Assert.True(widac("[211.5] jumpscare_jakub_objekt shown") && widac("[211.5] jumpscare_efekt shown"));
        Assert.Single(Silnik.dziennik, linia => linia.StartsWith("[211.5] jumpscare") && linia.EndsWith("plays"));
        // wait 8.9 runs to 220.4. The call stops one frame after the attack, static follows 1 s
        // after it, and game over comes at 218.5.
        graj("wait 8.9");
        Assert.True(widac("[211.6] phone1 stops"));
        Assert.True(widac("[212.5] static_bo_jumpscarze shown"));
        Assert.True(widac("[218.5] game_over_screen shown"));
        // Space at 220.5 and again at 222.6 shows panel2 only once. The reload at 223.6 comes 1 s
        // after the second press. The next attack then arrives after the same 211.5 s: 223.6 +
        // 211.5 = 435.1.
        graj("press Space", "wait 2", "press Space", "wait 1");
        Assert.Single(Silnik.dziennik, linia => linia.EndsWith("panel2 shown"));
        Assert.True(widac("[223.6] scene 1"));
        Assert.False(ruchpostaci.jumpscare_aktywny);
        graj("wait 211.5");
        Assert.True(widac("[435.1] jumpscare_jakub_objekt shown"));
    }

    [Fact]
    public void slabe_jumpscary()
    {
        wlacz(1, ustawienia: """{"slabejumpscary": true}""");
        // With weak jumpscares, the attack at 211.5 plays familijny_jumpscare instead of showing
        // jumpscare_efekt. Static comes at 215.5, 4 s after the attack instead of 1. Game over
        // follows static by 6 s in both paths: 212.5 to 218.5 and 215.5 to 221.5.
        graj("wait 222");
        Assert.True(widac("[211.5] familijny_jumpscare plays"));
        Assert.True(widac("[215.5] familijny_jumpscare stops") && widac("[215.5] static_bo_jumpscarze shown"));
        Assert.True(widac("[221.5] game_over_screen shown"));
        Assert.False(bylo("jumpscare_efekt shown"));
    }

    [Fact]
    public void escape_przytrzymany_wraca_do_menu()
    {
        wlacz(1);
        // Escape is pressed at 0.1 and the notice shows at once. The cassette and panel2 appear 3
        // s later at 3.1, and the menu scene loads at 4.1.
        graj("press Escape", "wait 4");
        Assert.True(widac("[0.1] powiadomienie shown"));
        Assert.True(widac("[3.1] kaseta shown") && widac("[3.1] panel2 shown"));
        Assert.True(widac("[4.1] scene 0"));
    }

    [Fact]
    public void escape_puszczony_wczesniej_nie_przerywa_nocy()
    {
        wlacz(1);
        // Escape is released at 1.2 and wait 4 runs to 5.2, past the 4.1 at which a held key loads
        // the menu.
        graj("press Escape", "wait 1", "release Escape", "wait 4");
        Assert.False(bylo("scene 0"));
        Assert.False(aktywny("kaseta"));
    }

    [Fact]
    public void koniec_nocy_zapisuje_nastepna()
    {
        wlacz(1);
        // Two hides, from 211.1 to 212.2 and from 281.3 to 282.4, cover the attacks at 211.5 and
        // 281.5. wait 90 then runs to 372.4, taking in the end animation at 360.0 and the reload
        // at 370.5, with night 2 saved.
        graj("wait 211", "press S", "wait 1", "release S", "wait 69", "press S", "wait 1", "release S", "wait 90");
        Assert.True(widac("[360.0] zakonczenie_nocy_animacja shown") && widac("[360.0] dzwiek_zakonczenia_nocy plays"));
        Assert.True(widac("[370.5] scene 1"));
        Assert.Equal(2f, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
    }

    [Fact]
    public void szosta_noc_konczy_sie_zakonczeniem()
    {
        wlacz(1, """{"Noc": 6}""");
        // With all four monsters off, night 6 ends by loading scene 2, which is
        // menedzerzakonczenia in Program.sceny, and saves night 7.
        graj("set ruchpostaci.jakub_wylaczony true", "set ruchpostaci.jakubka_wylaczona true",
            "set ruchpostaci.smutas_wylaczony true", "set ruchpostaci.goral_wylaczony true", "wait 371");
        Assert.True(widac("[370.5] scene 2"));
        Assert.Equal(7f, plik("zapis_gry.json").GetProperty("Noc").GetSingle());
    }
}

/*
 * Xunit tests that load a scene with wlacz, play a scripted sequence of waits, key presses and
 * settings through graj, then check the timestamped event strings with widac and bylo, or read a
 * UI text directly.
 */
using TMPro;
using UnityEngine;
using Xunit;
using static gra;

public class testy_zakonczenia
{
    [Fact]
    public void zakonczenie_wraca_do_menu_po_spacji()
    {
        wlacz(2);
        // kaseta is activated before playback so that its hiding at 1.0 and showing again at 19.7
        // can both be observed.
        GameObject.Find("kaseta").SetActive(true);
        graj("wait 18.5", "press Space", "wait 1");
        Assert.True(widac("[0.0] post_proccessing shown"));
        Assert.True(widac("[1.0] kaseta hidden") && widac("[1.0] panel animation ukryj"));
        Assert.True(widac("[1.0] kamera animation zakonczenie") && widac("[1.0] muzyka plays"));
        Assert.True(widac("[17.0] tekst shown") && widac("[17.0] tekst animation pokazsie"));
        // The music must still be playing after the first Space; only the second press stops it
        // and leads to scene 0.
        Assert.False(bylo("muzyka stops"));
        graj("press Space", "wait 1");
        Assert.True(widac("[19.7] muzyka stops") && widac("[19.7] panel2 shown") && widac("[19.7] kaseta shown"));
        Assert.True(widac("[20.7] scene 0"));
    }

    /// <summary>
    /// With the first dropdown at 2, a value of 1 gives the selection message, while -1 gives the
    /// error text.
    /// </summary>
    [Theory]
    [InlineData("1", "Selected values:\n2 - 1")]
    [InlineData("-1", "Error: Please make a selection")]
    public void przyklad_listy_rozwijanej(string z_tekstem, string napis)
    {
        wlacz(3);
        graj("set dropdownWithoutPlaceholder 2", "set dropdownWithPlaceholder " + z_tekstem, "click DropdownSample.OnButtonClick");
        Assert.Equal(napis, GameObject.Find("text").GetComponent<TextMeshProUGUI>().text);
    }
}

using System.IO;
using System.Linq;
using System.Text.Json;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Starts a scene of the example's scene list as the program does, in a persistent data folder of its own,
/// and drives it with the example's typed commands.
/// </summary>
static class gra
{
    static string folder;

    public static void wlacz(int scena, string zapis = null, string ustawienia = null)
    {
        folder = Directory.CreateTempSubdirectory().FullName;
        Application.persistentDataPath = folder;
        if (zapis != null)
        {
            File.WriteAllText(Path.Combine(folder, "zapis_gry.json"), zapis);
        }
        if (ustawienia != null)
        {
            File.WriteAllText(Path.Combine(folder, "ustawienia.json"), ustawienia);
        }
        Silnik.wlacz(Program.sceny, scena);
    }

    public static void graj(params string[] komendy)
    {
        foreach (string komenda in komendy)
        {
            Program.wykonaj(komenda);
        }
    }

    /// <summary>
    /// Whether the line, with its time, was written out.
    /// </summary>
    public static bool widac(string linia)
    {
        return Silnik.dziennik.Contains(linia);
    }

    /// <summary>
    /// Whether a line ending so was written out at any time.
    /// </summary>
    public static bool bylo(string koniec)
    {
        return Silnik.dziennik.Any(linia => linia.EndsWith("] " + koniec));
    }

    public static bool aktywny(string nazwa)
    {
        return GameObject.Find(nazwa).activeSelf;
    }

    public static JsonElement plik(string nazwa)
    {
        return JsonDocument.Parse(File.ReadAllText(Path.Combine(folder, nazwa))).RootElement;
    }
}

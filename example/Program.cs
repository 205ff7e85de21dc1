// The host's part, which Unity plays in the real game: the build's scene list, and typed commands that
// press keys, click buttons, set widgets and let simulated time pass, one a line, each followed by a frame.
using System;
using System.Globalization;
using System.Reflection;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public static class Program
{
    public static readonly Type[][] sceny =
    {
        new[] { typeof(menu), typeof(ustawienia) },
        new[] { typeof(stats), typeof(phonemenager), typeof(menedzerkamer), typeof(ruchpostaci), typeof(gracz) },
        new[] { typeof(menedzerzakonczenia) },
        new[] { typeof(DropdownSample) },
    };

    public static void Main(string[] args)
    {
        Silnik.wlacz(sceny, args.Length > 0 ? int.Parse(args[0]) : 0);
        string linia;
        while (!Silnik.zakonczony && (linia = Console.ReadLine()) != null)
        {
            wykonaj(linia);
        }
    }

    /// <summary>
    /// press KEY, release KEY, click SCRIPT.METHOD, set NAME VALUE, set SCRIPT.FIELD VALUE,
    /// mouse SCRIPT over|exit|click, wait SECONDS.
    /// </summary>
    public static void wykonaj(string linia)
    {
        string[] slowa = linia.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (slowa.Length == 0)
        {
            return;
        }
        if (slowa[0] == "wait")
        {
            Silnik.czekaj(double.Parse(slowa[1], CultureInfo.InvariantCulture));
            return;
        }
        if (slowa[0] == "press")
        {
            Silnik.nacisnij(Enum.Parse<KeyCode>(slowa[1]));
        }
        if (slowa[0] == "release")
        {
            Silnik.pusc(Enum.Parse<KeyCode>(slowa[1]));
        }
        if (slowa[0] == "mouse")
        {
            Silnik.mysz(slowa[1], slowa[2]);
        }
        if (slowa[0] == "click")
        {
            string[] cel = slowa[1].Split('.');
            MonoBehaviour skrypt = Silnik.skrypt(cel[0]);
            skrypt.GetType().GetMethod(cel[1]).Invoke(skrypt, null);
        }
        if (slowa[0] == "set")
        {
            ustaw(slowa[1], slowa[2]);
        }
        Silnik.klatka();
    }

    static void ustaw(string nazwa, string wartosc)
    {
        if (nazwa.Contains('.'))
        {
            string[] cel = nazwa.Split('.');
            MonoBehaviour skrypt = Silnik.skrypt(cel[0]);
            FieldInfo pole = skrypt.GetType().GetField(cel[1]);
            pole.SetValue(skrypt, Convert.ChangeType(wartosc, pole.FieldType, CultureInfo.InvariantCulture));
            return;
        }
        // A widget's placeholder holds only the widget.
        switch (GameObject.Find(nazwa).GetComponent<Component>())
        {
            case Slider suwak:
                suwak.value = float.Parse(wartosc, CultureInfo.InvariantCulture);
                break;
            case Toggle przelacznik:
                przelacznik.isOn = bool.Parse(wartosc);
                break;
            case TMP_Dropdown lista:
                lista.value = int.Parse(wartosc);
                break;
        }
    }
}

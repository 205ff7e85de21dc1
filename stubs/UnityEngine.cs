// A plain stand-in for the part of Unity (namespace UnityEngine) that the game's scripts call; Unity is
// the host and is not rebuilt here. Silnik does the engine's work on a simulated clock: it loads a scene
// from a list of scripts, fills their serialized fields with placeholder objects, calls Awake, Start and
// Update, sends the mouse messages and runs the coroutines. What a player would see or hear is written to
// standard output, a line each, with the simulated time.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;

namespace UnityEngine
{
    public static class Silnik
    {
        const double krok = 0.1;
        public static readonly List<string> dziennik = new List<string>();
        public static bool zakonczony;
        static double czas => klatka_nr * krok;
        internal static readonly HashSet<KeyCode> wcisniete = new HashSet<KeyCode>(), trzymane = new HashSet<KeyCode>(), puszczone = new HashSet<KeyCode>();
        static Type[][] sceny;
        static long klatka_nr;
        static int? do_zaladowania;
        static List<GameObject> obiekty = new List<GameObject>();
        static List<MonoBehaviour> skrypty = new List<MonoBehaviour>();
        static List<Korutyna> korutyny = new List<Korutyna>();
        static MonoBehaviour pod_kursorem;
        static readonly List<(MonoBehaviour, string)> wiadomosci_myszy = new List<(MonoBehaviour, string)>();

        class Korutyna
        {
            public IEnumerator kod;
            public long od_klatki;
            public double cel;
        }

        /// <summary>
        /// Starts the game afresh at time 0: loads the scene with that index from the build's scene list and runs
        /// the first frame.
        /// </summary>
        public static void wlacz(Type[][] lista_scen, int scena)
        {
            sceny = lista_scen;
            klatka_nr = 0;
            zakonczony = false;
            dziennik.Clear();
            wcisniete.Clear();
            trzymane.Clear();
            puszczone.Clear();
            zaladuj(scena);
            klatka();
        }

        internal static void wypisz(string tekst)
        {
            string linia = "[" + czas.ToString("0.0", CultureInfo.InvariantCulture) + "] " + tekst;
            dziennik.Add(linia);
            Console.WriteLine(linia);
        }

        internal static void laduj_na_koniec_klatki(int scena)
        {
            do_zaladowania = scena;
        }

        static void zaladuj(int scena)
        {
            do_zaladowania = null;
            korutyny = new List<Korutyna>();
            obiekty = new List<GameObject>();
            skrypty = new List<MonoBehaviour>();
            pod_kursorem = null;
            wiadomosci_myszy.Clear();
            foreach (Type typ in sceny[scena])
            {
                GameObject obiekt = new GameObject(typ.Name) { aktywny = true };
                skrypty.Add((MonoBehaviour)obiekt.GetComponent(typ));
            }
            foreach (MonoBehaviour skrypt in skrypty)
            {
                foreach (FieldInfo pole in skrypt.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
                {
                    bool serializowane = pole.IsPublic || pole.IsDefined(typeof(SerializeField));
                    if (serializowane && typeof(Object).IsAssignableFrom(pole.FieldType))
                    {
                        pole.SetValue(skrypt, zastepczy(pole.Name, pole.FieldType));
                    }
                }
            }
            foreach (MonoBehaviour skrypt in skrypty)
            {
                wyslij(skrypt, "Awake");
            }
            foreach (MonoBehaviour skrypt in skrypty)
            {
                wyslij(skrypt, "Start");
            }
        }

        /// <summary>
        /// The scene's placeholder named after a serialized field, made inactive on first use and shared by that
        /// name: the object itself, its transform, its component of the field's type, or a sprite of that name.
        /// </summary>
        static Object zastepczy(string nazwa, Type typ)
        {
            if (typ == typeof(Sprite))
            {
                return new Sprite { name = nazwa };
            }
            GameObject obiekt = GameObject.Find(nazwa) ?? new GameObject(nazwa);
            return typ == typeof(GameObject) ? obiekt : obiekt.GetComponent(typ);
        }

        internal static void dodaj(GameObject obiekt)
        {
            obiekty.Add(obiekt);
        }

        internal static GameObject znajdz(string nazwa)
        {
            return obiekty.FirstOrDefault(o => o.name == nazwa);
        }

        public static MonoBehaviour skrypt(string nazwa)
        {
            return skrypty.First(s => s.GetType().Name == nazwa);
        }

        static void wyslij(MonoBehaviour skrypt, string wiadomosc)
        {
            skrypt.GetType().GetMethod(wiadomosc, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, Type.EmptyTypes)?.Invoke(skrypt, null);
        }

        public static void nacisnij(KeyCode klawisz)
        {
            wcisniete.Add(klawisz);
            trzymane.Add(klawisz);
        }

        public static void pusc(KeyCode klawisz)
        {
            trzymane.Remove(klawisz);
            puszczone.Add(klawisz);
        }

        /// <summary>
        /// The pointer over, leaving or clicking a script's object: "over", "exit" or "click".
        /// </summary>
        public static void mysz(string nazwa, string co)
        {
            MonoBehaviour cel = skrypt(nazwa);
            if (co == "over")
            {
                pod_kursorem = cel;
            }
            if (co == "exit")
            {
                pod_kursorem = null;
                wiadomosci_myszy.Add((cel, "OnMouseExit"));
            }
            if (co == "click")
            {
                wiadomosci_myszy.Add((cel, "OnMouseUpAsButton"));
            }
        }

        /// <summary>
        /// One frame: the mouse messages, Update of each script, then the coroutines that are due; a scene asked
        /// for is loaded at its end.
        /// </summary>
        public static void klatka()
        {
            if (pod_kursorem != null)
            {
                wyslij(pod_kursorem, "OnMouseOver");
            }
            foreach ((MonoBehaviour skrypt, string wiadomosc) in wiadomosci_myszy.ToList())
            {
                wyslij(skrypt, wiadomosc);
            }
            wiadomosci_myszy.Clear();
            foreach (MonoBehaviour skrypt in skrypty.ToList())
            {
                wyslij(skrypt, "Update");
            }
            foreach (Korutyna korutyna in korutyny.ToList())
            {
                if (klatka_nr >= korutyna.od_klatki && czas >= korutyna.cel - 0.001)
                {
                    korutyny.Remove(korutyna);
                    przesun(korutyna);
                }
            }
            wcisniete.Clear();
            puszczone.Clear();
            if (do_zaladowania != null)
            {
                wypisz("scene " + do_zaladowania);
                zaladuj(do_zaladowania.Value);
            }
            klatka_nr++;
        }

        public static void czekaj(double sekundy)
        {
            for (long i = (long)Math.Round(sekundy / krok); i > 0 && !zakonczony; i--)
            {
                klatka();
            }
        }

        internal static void uruchom(IEnumerator kod)
        {
            przesun(new Korutyna { kod = kod });
        }

        /// <summary>
        /// Runs a routine up to its next yield: null resumes on the next frame, WaitForSeconds once that much
        /// simulated time has passed.
        /// </summary>
        static void przesun(Korutyna korutyna)
        {
            if (!korutyna.kod.MoveNext())
            {
                return;
            }
            korutyna.od_klatki = klatka_nr + 1;
            korutyna.cel = czas + ((korutyna.kod.Current as WaitForSeconds)?.sekundy ?? 0);
            korutyny.Add(korutyna);
        }
    }

    public class Object
    {
        public string name;

        /// <summary>
        /// Gives the bare name, while Unity's Object.ToString adds the type in parentheses. A
        /// sprite set on a renderer is therefore written out by its name alone.
        /// </summary>
        public override string ToString()
        {
            return name;
        }
    }

    public class Component : Object
    {
        /// <summary>
        /// Sets a value that a player would see or hear, writing it out when it changes.
        /// </summary>
        protected void zmien<T>(ref T pole, T nowa, string co)
        {
            if (!Equals(pole, nowa))
            {
                Silnik.wypisz(name + " " + co + " " + Convert.ToString(nowa, CultureInfo.InvariantCulture));
            }
            pole = nowa;
        }
    }

    public class MonoBehaviour : Component
    {
        /// <summary>
        /// Returns nothing, while Unity's returns a Coroutine. This MonoBehaviour also has no way
        /// to stop a routine once it has started.
        /// </summary>
        public void StartCoroutine(IEnumerator routine)
        {
            Silnik.uruchom(routine);
        }
    }

    public class GameObject : Object
    {
        readonly List<Component> komponenty = new List<Component>();
        /// <summary>
        /// A new object starts inactive here, while Unity's new GameObject starts active. Only the
        /// scene's script objects are switched on, so a placeholder counts as hidden until
        /// something shows it.
        /// </summary>
        internal bool aktywny;

        public GameObject(string name)
        {
            this.name = name;
            Silnik.dodaj(this);
        }

        public bool activeSelf => aktywny;
        public Transform transform => GetComponent<Transform>();

        public void SetActive(bool value)
        {
            if (aktywny != value)
            {
                aktywny = value;
                Silnik.wypisz(name + (value ? " shown" : " hidden"));
            }
        }

        public T GetComponent<T>() where T : Component
        {
            return (T)GetComponent(typeof(T));
        }

        /// <summary>
        /// The object's component of that type, added when it is missing.
        /// </summary>
        public Component GetComponent(Type type)
        {
            Component komponent = komponenty.FirstOrDefault(type.IsInstanceOfType);
            // Unity's GetComponent gives null for a missing component; here one is created and
            // attached, so a lookup never gives null.
            if (komponent == null)
            {
                komponent = (Component)Activator.CreateInstance(type);
                komponent.name = name;
                komponenty.Add(komponent);
            }
            return komponent;
        }

        public static GameObject Find(string name)
        {
            // Also finds inactive objects, while Unity's GameObject.Find returns only active ones.
            return Silnik.znajdz(name);
        }
    }

    public class Transform : Component
    {
        public Vector3 position;
        public Quaternion rotation;
    }

    public struct Vector3
    {
        public float x, y, z;

        public Vector3(float x, float y, float z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }
    }

    public struct Quaternion
    {
        public float x, y, z, w;
    }

    public struct Color
    {
        public float r, g, b, a;

        public Color(float r, float g, float b, float a = 1f)
        {
            this.r = r;
            this.g = g;
            this.b = b;
            this.a = a;
        }

        public override string ToString()
        {
            // Trims to at most three decimals, so white prints as RGBA(1, 1, 1, 1), while Unity's
            // Color prints three fixed decimals.
            return FormattableString.Invariant($"RGBA({r:0.###}, {g:0.###}, {b:0.###}, {a:0.###})");
        }
    }

    public class Sprite : Object
    {
    }

    public class SpriteRenderer : Component
    {
        Sprite obraz;
        Color kolor = new Color(1, 1, 1);

        public Sprite sprite
        {
            get => obraz;
            set => zmien(ref obraz, value, "sprite");
        }

        public Color color
        {
            get => kolor;
            set => zmien(ref kolor, value, "colour");
        }
    }

    public class Animator : Component
    {
        public void Play(string stateName)
        {
            Silnik.wypisz(name + " animation " + stateName);
        }
    }

    /// <summary>
    /// There are no clips: a source plays from Play until Stop.
    /// </summary>
    public class AudioSource : Component
    {
        float glosnosc = 1f;
        public bool isPlaying { get; private set; }

        public float volume
        {
            get => glosnosc;
            set => zmien(ref glosnosc, Math.Clamp(value, 0f, 1f), "volume");
        }

        public void Play()
        {
            isPlaying = true;
            Silnik.wypisz(name + " plays");
        }

        public void Stop()
        {
            if (isPlaying)
            {
                isPlaying = false;
                Silnik.wypisz(name + " stops");
            }
        }
    }

    public static class AudioListener
    {
        static float glosnosc = 1f;

        public static float volume
        {
            get => glosnosc;
            set
            {
                glosnosc = value;
                Silnik.wypisz("volume " + value.ToString(CultureInfo.InvariantCulture));
            }
        }
    }

    public enum KeyCode
    {
        /// <summary>
        /// Numbered from 0 in this order, unlike Unity's KeyCode, where Space is 32 and A is 97, so
        /// a cast to int gives other numbers.
        /// </summary>
        Space,
        Escape,
        A,
        D,
        S
    }

    public static class Input
    {
        public static bool GetKeyDown(KeyCode key)
        {
            return Silnik.wcisniete.Contains(key);
        }

        public static bool GetKey(KeyCode key)
        {
            return Silnik.trzymane.Contains(key);
        }

        public static bool GetKeyUp(KeyCode key)
        {
            return Silnik.puszczone.Contains(key);
        }
    }

    public class WaitForSeconds
    {
        public readonly float sekundy;

        public WaitForSeconds(float seconds)
        {
            sekundy = seconds;
        }
    }

    [AttributeUsage(AttributeTargets.Field)]
    public class SerializeField : Attribute
    {
    }

    public static class Application
    {
        static string folder = Environment.GetEnvironmentVariable("PERSISTENT_DATA_PATH")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Assembly-CSharp");

        /// <summary>
        /// A per-user folder that lasts between runs; PERSISTENT_DATA_PATH, or a test, points it elsewhere.
        /// </summary>
        public static string persistentDataPath
        {
            get => Directory.CreateDirectory(folder).FullName;
            // Settable here, while Unity's persistentDataPath is read-only. Each read also creates
            // the folder.
            set => folder = value;
        }

        public static void Quit()
        {
            Silnik.zakonczony = true;
            Silnik.wypisz("quit");
        }

        public static void OpenURL(string url)
        {
            // Only writes the line, while Unity hands the URL to the system to open.
            Silnik.wypisz("open " + url);
        }
    }

    public static class JsonUtility
    {
        /// <summary>
        /// System.Text.Json with IncludeFields also writes public properties and skips private
        /// fields marked SerializeField, unlike Unity's JsonUtility.
        /// </summary>
        static readonly JsonSerializerOptions opcje = new JsonSerializerOptions { IncludeFields = true };
        static readonly JsonSerializerOptions opcje_wciete = new JsonSerializerOptions { IncludeFields = true, WriteIndented = true };

        public static string ToJson(object obj, bool prettyPrint)
        {
            return JsonSerializer.Serialize(obj, obj.GetType(), prettyPrint ? opcje_wciete : opcje);
        }

        public static T FromJson<T>(string json)
        {
            return JsonSerializer.Deserialize<T>(json, opcje);
        }
    }

    public static class Random
    {
        static readonly System.Random los = new System.Random();

        public static int Range(int minInclusive, int maxExclusive)
        {
            return los.Next(minInclusive, maxExclusive);
        }
    }

    public enum ShadowResolution
    {
        Low,
        Medium,
        High,
        VeryHigh
    }

    /// <summary>
    /// There is no renderer: a setting is only written out.
    /// </summary>
    public static class QualitySettings
    {
        /// <summary>
        /// These have setters only, while Unity's QualitySettings values can be read back.
        /// </summary>
        public static int globalTextureMipmapLimit
        {
            set => Silnik.wypisz("texture mipmap limit " + value);
        }

        public static ShadowResolution shadowResolution
        {
            set => Silnik.wypisz("shadow resolution " + value);
        }

        public static int antiAliasing
        {
            set => Silnik.wypisz("anti-aliasing " + value);
        }
    }

    public static class Screen
    {
        /// <summary>
        /// Setter only, while Unity's Screen.fullScreen can be read.
        /// </summary>
        public static bool fullScreen
        {
            set => Silnik.wypisz("fullscreen " + value);
        }

        public static void SetResolution(int width, int height, bool fullscreen)
        {
            Silnik.wypisz("resolution " + width + "x" + height + (fullscreen ? " fullscreen" : " windowed"));
        }
    }
}

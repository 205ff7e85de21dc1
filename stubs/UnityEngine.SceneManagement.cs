// A plain stand-in for Unity's scene manager (namespace UnityEngine.SceneManagement): Silnik swaps to the
// scene with that index in the build's scene list at the end of the frame.
namespace UnityEngine.SceneManagement
{
    public static class SceneManager
    {
        public static void LoadScene(int sceneBuildIndex)
        {
            Silnik.laduj_na_koniec_klatki(sceneBuildIndex);
        }
    }
}

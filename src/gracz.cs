using UnityEngine;

/// <summary>
/// The player at the desk: hides while S is held, looks left while A is held and right while D is held,
/// one at a time. While the camera monitor is open or a jumpscare is on, none of them.
/// </summary>
public class gracz : MonoBehaviour
{
    public static bool schowany;
    public static bool sprawdza_lewy;
    public static bool sprawdza_prawy;

    private void Update()
    {
        if (menedzerkamer.kamery_otwarte || ruchpostaci.jumpscare_aktywny)
        {
            schowany = false;
            sprawdza_lewy = false;
            sprawdza_prawy = false;
            return;
        }
        schowany = Input.GetKey(KeyCode.S);
        sprawdza_lewy = !schowany && Input.GetKey(KeyCode.A);
        sprawdza_prawy = !schowany && !sprawdza_lewy && Input.GetKey(KeyCode.D);
    }
}

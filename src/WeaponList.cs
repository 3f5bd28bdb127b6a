/*
 * Holds the weapon entries, refreshes them all on request, and opens the color board by posting
 * OnColorBoardShow.
 */
using DemoObserver;
using UnityEngine;

public class WeaponList : MonoBehaviour
{
    public WeaponElement[] weaponElements;

    public void RefreshAll()
    {
        for (int i = 0; i < weaponElements.Length; i++)
        {
            weaponElements[i].Refresh();
        }
    }

    public void BtnColorBoard()
    {
        Singleton<SoundManager>.Instance.PlayOneShot(SoundType.UIFadeIn);
        this.PostEvent(EventID.OnColorBoardShow);
    }
}

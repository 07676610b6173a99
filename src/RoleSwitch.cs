/*
 * Shows one role image at a time, chosen by ID. Each call hides the image shown before, then shows
 * the image mapped to the new ID and remembers it for the next call. An unknown ID only hides the
 * current image, leaving none shown.
 */
using UnityEngine;
public class RoleSwitch : MonoBehaviour
{
    [SerializeField]
    private GameObject[] RoleImages;
    /// <summary>
    /// LastObj is the only state shared across calls. It holds the image now visible, or null when
    /// none is.
    /// </summary>
    private GameObject LastObj;
    public void SwitchID(int id)
    {
        // IDs 4010 and 4011 map to RoleImages[0] and [1]. IDs 4015 through 4026 map to indices 2
        // through 13, so 4020 shows RoleImages[7]. IDs 4012 to 4014 have no case and fall to
        // default. RoleImages needs at least 14 entries for every case to stay in range.
        switch (id)
        {
            case 4010:
                // The null-conditional covers the first call, when nothing has been shown yet.
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[0];
                LastObj.Show();
                break;
            case 4011:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[1];
                LastObj.Show();
                break;
            case 4015:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[2];
                LastObj.Show();
                break;
            case 4016:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[3];
                LastObj.Show();
                break;
            case 4017:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[4];
                LastObj.Show();
                break;
            case 4018:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[5];
                LastObj.Show();
                break;
            case 4019:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[6];
                LastObj.Show();
                break;
            case 4020:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[7];
                LastObj.Show();
                break;
            case 4021:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[8];
                LastObj.Show();
                break;
            case 4022:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[9];
                LastObj.Show();
                break;
            case 4023:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[10];
                LastObj.Show();
                break;
            case 4024:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[11];
                LastObj.Show();
                break;
            case 4025:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[12];
                LastObj.Show();
                break;
            case 4026:
                LastObj?.Hide();
                LastObj = null;
                LastObj = RoleImages[13];
                LastObj.Show();
                break;
            // Clearing LastObj here means the next call has no image to hide.
            default:
                LastObj?.Hide();
                LastObj = null;
                break;
        }
    }
}

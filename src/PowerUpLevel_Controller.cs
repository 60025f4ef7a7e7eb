/*
 * Shows a power-up level as a row of five bead sprites, filling the first Level slots and leaving
 * the rest empty. OnEnable looks up the five child sprites, so SetPowerUpLevel works only after
 * the object has been enabled.
 */
using UnityEngine;

public class PowerUpLevel_Controller : MonoBehaviour
{
    private dfSprite[] LevelBeads;
    private string Sprite_EmptyBead = "Slot_LevelUp";
    private string Sprite_FillBead = "Bead_LevelUp";

    /// <summary>
    /// Lookups are redone on each enable, and the children must be named Slot_01 to Slot_05 in the
    /// order they fill.
    /// </summary>
    void OnEnable()
    {
        LevelBeads = new dfSprite[5];
        LevelBeads[0]= transform.FindChild("Slot_01").GetComponent<dfSprite>();
        LevelBeads[1] = transform.FindChild("Slot_02").GetComponent<dfSprite>();
        LevelBeads[2] = transform.FindChild("Slot_03").GetComponent<dfSprite>();
        LevelBeads[3] = transform.FindChild("Slot_04").GetComponent<dfSprite>();
        LevelBeads[4] = transform.FindChild("Slot_05").GetComponent<dfSprite>();
    }
    /// <summary>
    /// Example: level 3 fills slots 1 to 3 and empties slots 4 and 5. Every slot is set on each
    /// call, so a higher level shown earlier is cleared.
    /// </summary>
    public void SetPowerUpLevel(int Level)
    {
        switch (Level)
        {
            case 1:
                LevelBeads[0].SpriteName = Sprite_FillBead;
                LevelBeads[1].SpriteName = Sprite_EmptyBead;
                LevelBeads[2].SpriteName = Sprite_EmptyBead;
                LevelBeads[3].SpriteName = Sprite_EmptyBead;
                LevelBeads[4].SpriteName = Sprite_EmptyBead;
                break;
           case 2:
                LevelBeads[0].SpriteName = Sprite_FillBead;
                LevelBeads[1].SpriteName = Sprite_FillBead;
                LevelBeads[2].SpriteName = Sprite_EmptyBead;
                LevelBeads[3].SpriteName = Sprite_EmptyBead;
                LevelBeads[4].SpriteName = Sprite_EmptyBead;
				break;
            case 3:
                LevelBeads[0].SpriteName = Sprite_FillBead;
                LevelBeads[1].SpriteName = Sprite_FillBead;
                LevelBeads[2].SpriteName = Sprite_FillBead;
                LevelBeads[3].SpriteName = Sprite_EmptyBead;
                LevelBeads[4].SpriteName = Sprite_EmptyBead;
                break;
            case 4:
                LevelBeads[0].SpriteName = Sprite_FillBead;
                LevelBeads[1].SpriteName = Sprite_FillBead;
                LevelBeads[2].SpriteName = Sprite_FillBead;
                LevelBeads[3].SpriteName = Sprite_FillBead;
                LevelBeads[4].SpriteName = Sprite_EmptyBead;
                break;
            case 5:
                LevelBeads[0].SpriteName = Sprite_FillBead;
                LevelBeads[1].SpriteName = Sprite_FillBead;
                LevelBeads[2].SpriteName = Sprite_FillBead;
                LevelBeads[3].SpriteName = Sprite_FillBead;
                LevelBeads[4].SpriteName = Sprite_FillBead;
                break;
            // Levels below 1 or above 5 leave all five slots empty, so 6 shows nothing rather than
            // a full row.
            default:
                LevelBeads[0].SpriteName = Sprite_EmptyBead;
                LevelBeads[1].SpriteName = Sprite_EmptyBead;
                LevelBeads[2].SpriteName = Sprite_EmptyBead;
                LevelBeads[3].SpriteName = Sprite_EmptyBead;
                LevelBeads[4].SpriteName = Sprite_EmptyBead;
                break;
        }
    }
}

/*
 * Maps each listed SC_ColorList value to the matching Unity Color and falls back to white
 * otherwise; both collider components use it to colour their gizmos.
 */
using UnityEngine;

namespace TalsaTo
{
    public static class BrateVo
    {
        public static Color GetColorFromList(SC_ColorList Value)
        {
            Color RetValue = Color.white;
            switch (Value)
            {
                case SC_ColorList.Blue: RetValue = Color.blue; break;
                case SC_ColorList.Cyan: RetValue = Color.cyan; break;
                case SC_ColorList.Magenta: RetValue = Color.magenta; break;
                case SC_ColorList.Red: RetValue = Color.red; break;
                case SC_ColorList.Yellow: RetValue = Color.yellow; break;
                case SC_ColorList.Green: RetValue = Color.green; break;
                case SC_ColorList.Black: RetValue = Color.black; break;
                // Any enum value not listed above, including integers cast outside the enum, ends
                // up white.
                default: RetValue = Color.white; break;
            }
            return RetValue;
        }
    }
}

/*
 * Picks a resize cursor for a handle so the arrows follow the element's rotation. The angle is
 * split into four 45-degree sectors, each paired with its opposite sector, centred near 0, 45, 90
 * and 135 degrees. Each sector maps pairs of handle names to one of four diagonal or straight
 * cursors. Every next sector shifts the mapping by one cursor step. Handles or angles that match
 * nothing fall back to the arrow cursor.
 */
using System;
using System.Windows.Input;

internal sealed class ResizeCursorSelector
{
    internal static Cursor GetResizeCursor(double angle, String corner)
    {
        // Only one wrap is applied, so -30 becomes 330 and lands in the 292–337 sector, while
        // angles below -360 or above 360 match no sector and return Arrow.
        if (angle < 0) //convert to positive angle
            angle = 360 + angle;

        //angle between 0-22, 157-202 or 337-360
        if ((angle >= 0 && angle <= 22) || (angle > 157 && angle <= 202) || (angle > 337 && angle <= 360))
        {
            // Exact matches are tested before the StartsWith checks. The prefix-matched handles
            // (EncodedSettingFourteen and EncodedSettingThirteen) get cursors only in this sector
            // and the 67–112 sector. In the other two sectors they fall through to Arrow.
            if ((corner == PrefixChecks.EncodedSettingTwo || corner == PrefixChecks.EncodedSettingSix)) return Cursors.SizeNWSE;
            else if ((corner == PrefixChecks.EncodedSettingFour || corner == PrefixChecks.EncodedSettingEight)) return Cursors.SizeNESW;
            else if ((corner == PrefixChecks.EncodedSettingFive || corner == PrefixChecks.EncodedSettingNine)) return Cursors.SizeWE;
            else if ((corner == PrefixChecks.EncodedSettingThree || corner == PrefixChecks.EncodedSettingSeven)) return Cursors.SizeNS;
            else if (corner.StartsWith(PrefixChecks.EncodedSettingFourteen)) return Cursors.SizeWE;
            else if (corner.StartsWith(PrefixChecks.EncodedSettingThirteen)) return Cursors.SizeNS;
        }
        //angle between 22-67 or 202-247
        else if ((angle > 22 && angle <= 67) || (angle > 202 && angle <= 247))
        {
            // Rotated one step from the first sector: NWSE becomes NS, NESW becomes WE, WE becomes
            // NWSE and NS becomes NESW.
            if ((corner == PrefixChecks.EncodedSettingTwo || corner == PrefixChecks.EncodedSettingSix)) return Cursors.SizeNS;
            else if ((corner == PrefixChecks.EncodedSettingFour || corner == PrefixChecks.EncodedSettingEight)) return Cursors.SizeWE;
            else if ((corner == PrefixChecks.EncodedSettingFive || corner == PrefixChecks.EncodedSettingNine)) return Cursors.SizeNWSE;
            else if ((corner == PrefixChecks.EncodedSettingThree || corner == PrefixChecks.EncodedSettingSeven)) return Cursors.SizeNESW;
        }
        //angle between 67-112 or 247-292
        else if ((angle > 67 && angle <= 112) || (angle > 247 && angle <= 292))
        {
            // This sector is the first one turned 90 degrees: NWSE and NESW swap, WE and NS swap,
            // including for the prefix-matched handles.
            if ((corner == PrefixChecks.EncodedSettingTwo || corner == PrefixChecks.EncodedSettingSix)) return Cursors.SizeNESW;
            else if ((corner == PrefixChecks.EncodedSettingFour || corner == PrefixChecks.EncodedSettingEight)) return Cursors.SizeNWSE;
            else if ((corner == PrefixChecks.EncodedSettingFive || corner == PrefixChecks.EncodedSettingNine)) return Cursors.SizeNS;
            else if ((corner == PrefixChecks.EncodedSettingThree || corner == PrefixChecks.EncodedSettingSeven)) return Cursors.SizeWE;
            else if (corner.StartsWith(PrefixChecks.EncodedSettingFourteen)) return Cursors.SizeNS;
            else if (corner.StartsWith(PrefixChecks.EncodedSettingThirteen)) return Cursors.SizeWE;
        }
        //angle between 112-157 or 292-337
        else if ((angle > 112 && angle <= 157) || (angle > 292 && angle <= 337))
        {
            // Completes the cycle: each handle pair gets the cursor it had in the 22–67 sector
            // turned 90 degrees.
            if ((corner == PrefixChecks.EncodedSettingTwo || corner == PrefixChecks.EncodedSettingSix)) return Cursors.SizeWE;
            else if ((corner == PrefixChecks.EncodedSettingFour || corner == PrefixChecks.EncodedSettingEight)) return Cursors.SizeNS;
            else if ((corner == PrefixChecks.EncodedSettingFive || corner == PrefixChecks.EncodedSettingNine)) return Cursors.SizeNESW;
            else if ((corner == PrefixChecks.EncodedSettingThree || corner == PrefixChecks.EncodedSettingSeven)) return Cursors.SizeNWSE;
        }

        return Cursors.Arrow;
    }
}

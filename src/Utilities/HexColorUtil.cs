using System;
using System.Security.Permissions;

namespace BelriMex.Utilities
{

	/// <summary>
	/// This is a utility class to convert Hex for int and vispa versa
	/// </summary>
	public class HexColorUtil
	{
        private HexColorUtil()
        {
        }

        /// <summary>
        /// Revers the given string
        /// </summary>
        /// <param name="inStr">the string to reverse</param>
        /// <returns>the reversed string</returns>
        public static string ReverseString(string inStr)
        {
            string outStr = "";
            for (int i = inStr.Length - 1; i >= 0; i--)
            {
                outStr += inStr[i];
            }
            return outStr;
        }

        /// <summary>
        /// Converts a hex string into an int
        /// </summary>
        /// <param name="hexstr">hex string</param>
        /// <returns>converted int</returns>
        public static int HexToInt(string hexstr)
        {
            int a = 0;
            // works with lower case hex strings
            hexstr = hexstr.ToUpper();

            char[] chararray = hexstr.ToCharArray();
            for (int i = chararray.Length - 1; i >= 0; i--)
            {
                if ((chararray[i] >= 48) && (chararray[i] <= 57))
                {
                    // Subtracting 48 turns '0'..'9' into 0..9. Below, subtracting 55 turns
                    // 'A'..'F' into 10..15.
                    a +=
                        (chararray[i] - 48)
                            * (int) Math.Pow(16, (chararray.Length - 1 - i));
                }
                else if ((chararray[i] >= 65) && (chararray[i] <= 70))
                {
                    a +=
                        (chararray[i] - 55)
                            * (int) Math.Pow(16, (chararray.Length - 1 - i));
                }
                else
                {
                    a = 0;
                    break;
                }
            }
            return a;
        }


        /// <summary>
        /// Converts an int to a hex string
        /// </summary>
        /// <param name="hexint">the int</param>
        /// <returns>converted hex string</returns>
        public static string IntToHex(int hexint)
        {
            int laeuft = 1;
            string outStr = "";

            // The +15 keeps the loop running while an unread digit remains, because hexint has
            // only the lower digits subtracted.
            while ((hexint + 15) > (Math.Pow(16, laeuft - 1)))
            {
                int erg = (int) (hexint % Math.Pow(16, laeuft));
                erg = (int) (erg / Math.Pow(16, laeuft - 1));
                if (erg <= 9)
                {
                    outStr += (char) (erg + 48);
                }
                else
                {
                    outStr += (char) (erg + 55);
                }
                hexint -= erg;
                laeuft += 1;
            }
            return ReverseString(outStr);

        }

        /// <summary>
        /// Left-pads with zeros up to length; a longer result is never cut. For example, (10, 2)
        /// gives "0A" and (0, 2) gives "00".
        /// </summary>
        public static string IntToHex(int hexint, int length)
        {
            string s = IntToHex(hexint);
            string outStr = "";
            if (s.Length < length)
            {
                for (int i = 0; i < length - s.Length; i++)
                {
                    outStr += "0";
                }
            }
            return outStr + s;
        }

        /// <summary>
        /// Converts a hex string into a color, if failed select white
        /// </summary>
        /// <param name="hexString">the hex string (begins with a #)</param>
        /// <returns>the color</returns>
        public static System.Drawing.Color HexToColor(string hexString) 
        {
            int red = 0;
            int green = 0;
            int blue = 0;
            System.Drawing.Color aColor;
                
            if (hexString.StartsWith("#") && hexString.Length == 7)
            {
                red = HexToInt(hexString.Substring(1, 2));
                green = HexToInt(hexString.Substring(3, 2));
                blue = HexToInt(hexString.Substring(5, 2));
                aColor = System.Drawing.Color.FromArgb(red, green, blue);
            }
            else
            {
                aColor = System.Drawing.Color.White;
            }
                
            return aColor;

        }

        /// <summary>
        /// Converts a color into a hex string
        /// </summary>
        /// <param name="actColor">actual color</param>
        /// <returns>the hes string without the starting '#'</returns>
        public static string ColorToHex(System.Drawing.Color actColor) 
        {
            return IntToHex(actColor.R,2) + IntToHex(actColor.G,2) + IntToHex(actColor.B,2);
        }

	}
}

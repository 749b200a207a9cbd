/*
 * Converts the raw strings read from GI XML into typed values: visibility flags, coordinate pairs,
 * colours, line widths, fill flags, HTML descriptions and radii. Malformed colour or width input
 * falls back to a default, while a malformed coordinate or radius raises an exception whose
 * message includes the offending value.
 */
using System;
using System.Drawing;
using System.Net;

namespace TELVEREN
{
    public static class XmlConvVal
    {
        /// <summary>
        /// KMLのvisibility属性の値に変換
        /// </summary>
        /// <param name="display"></param>
        /// <returns></returns>
        public static bool DisplayToVisibility(string display)
        {
            // The match ignores case, so "ON" also counts; null, "off" or any other value gives
            // false.
            return string.Equals(display, "on", StringComparison.CurrentCultureIgnoreCase);
        }

        public static double[] CoordinateToCoordinate(string coordinate)
        {
            if (string.IsNullOrEmpty(coordinate))
            {
                throw new Exception("座標の値が不正です。[" + coordinate + "]");
            }

            // Exactly one space must separate two numbers, e.g. "139.7 35.6" gives [139.7, 35.6];
            // a double space produces three parts and fails. Parsing uses the current culture, and
            // parse errors are swallowed so every failure ends in the same exception.
            string[] cord = coordinate.Split(' ');
            double[] position = null;
            try
            {
                if (cord.Length == 2)
                {
                    position = new double[2];
                    position[0] = double.Parse(cord[0]);
                    position[1] = double.Parse(cord[1]);
                    
                    return position;
                }
            }
            catch (Exception)
            {
            }

            throw new Exception("座標の値が不正です。[" + coordinate + "]");
        }

        /// <summary>
        /// XML RGB値をKML RGB値に変換
        /// </summary>
        /// <param name="rgb"></param>
        /// <param name="transparent"></param>
        /// <returns></returns>
        public static Color RgbToSysColor(string rgb, string transparent)
        {
            if (string.IsNullOrEmpty(rgb))
            {
                return Color.FromArgb(255, 0, 0, 0);
            }

            string[] rgbValues = rgb.Split(',');
            int alpha;
            // Unlike DisplayToVisibility, this check is case-sensitive: only "on" gives the
            // partial alpha 178, and anything else gives full opacity.
            if (!string.IsNullOrEmpty(transparent) && transparent.Equals("on"))
            {
                alpha = 178;
            }
            else
            {
                alpha = 255;
            }

            try
            {
                // Needs exactly three comma-separated integers. Example: "255,0,0" with
                // transparent "on" gives ARGB(178,255,0,0). A value outside 0–255 makes
                // Color.FromArgb throw, and like a parse error this falls through to opaque black.
                if (rgbValues.Length == 3)
                {
                    return Color.FromArgb(alpha, int.Parse(rgbValues[0]), int.Parse(rgbValues[1]), int.Parse(rgbValues[2]));
                }
            }
            catch (Exception)
            {
            }

            return Color.FromArgb(255, 0, 0, 0);
        }

        public static float WidthToWidth(string width)
        {
            if (string.IsNullOrEmpty(width))
            {
                return 1.0f;
            }
            try
            {
                string[] widthValues = width.Split(',');
                // Only the form "integer,static" yields a width, with "static" in any case; e.g.
                // "3,static" gives 3, while "2.5,static" or a bare "3" give the default 1.
                if (widthValues.Length == 2 && widthValues[1].Equals("static",StringComparison.CurrentCultureIgnoreCase))
                {
                    return int.Parse(widthValues[0]);
                }
            }
            catch (Exception)
            {
            }

            return 1.0f;
        }

        /// <summary>
        /// 充填色を充填有無に変換
        /// </summary>
        /// <param name="brush"></param>
        /// <returns></returns>
        public static bool BrushToFill(string brush)
        {
            // Any non-empty brush value, whatever colour it names, means the shape is filled.
            return !string.IsNullOrEmpty(brush);
        }

        public static string AttributeToDescription(string attribute)
        {
            if (string.IsNullOrEmpty(attribute))
            {
                return string.Empty;
            }

            // A value without commas is returned as encoded text. Otherwise each comma-separated
            // part becomes a table row, with the key before the first '=' and the value after it.
            string[] attrs=attribute.Split(',');
            if (attrs.Length <= 1)
            {
                return WebUtility.HtmlEncode(attribute);
            }

            // The table is wrapped in CDATA so its markup stays literal text when the string is
            // placed in an XML document.
            string description = "<![CDATA[ <table>";
            for (int i = 0; i < attrs.Length; i++)
            {
                int index = attrs[i].IndexOf('=');
                string row = "<tr>";
                string key = index >= 0 ? attrs[i].Substring(0, index) : attrs[i];
                row += string.Format("<td style=\"color:#0000FF;padding-right:1em;\">{0}</td>", WebUtility.HtmlEncode(key));

                // A value cell is added only when '=' comes after at least one character. So "=x"
                // gives an empty key and no value cell, and "flag" gives a row with only the key.
                if (index > 0)
                {
                    //URLなら自動で<A>を付ける
                    string rawVal = attrs[i].Substring(index + 1);
                    string val = WebUtility.HtmlEncode(rawVal);
                    if (rawVal.Length > 7)
                    {
                        if (rawVal.Substring(0, 7).Equals("http://"))
                        {
                            val = "<a href=\"" + val + "\" target=\"_blank\">" + val + "</a>";
                        }
                    }
                    row += string.Format("<td>{0}</td>", val);
                }
                row += "</tr>";

                description += row;
            }

            description += "</table> ]]>";

            return description;
        }

        /// <summary>
        /// 円の半径の値を数値に変換
        /// </summary>
        /// <param name="radius"></param>
        /// <returns></returns>
        public static double RadiusToMeter(string radius)
        {
            // Any parse failure, including a null input, is rethrown as a generic exception that
            // includes the raw text.
            try
            {
                return double.Parse(radius);
            }
            catch (Exception)
            {
                throw new Exception("半径の値が不正です[" + radius + "]");
            }
        }
    }
}

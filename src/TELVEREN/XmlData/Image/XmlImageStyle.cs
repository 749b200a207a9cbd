/*
 * Image layer style: the common style fields plus the drawing plane.
 */
namespace TELVEREN.XmlData.Image
{
    public class XmlImageStyle : XmlStyle
    {
        /// <summary>
        /// 画像の描画面(0：描画領域、1：標高領域、2：標高反転面)
        /// </summary>
        public string Plane;
    }
}

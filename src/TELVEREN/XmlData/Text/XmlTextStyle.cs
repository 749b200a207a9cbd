namespace TELVEREN.XmlData.Text
{
    /// <summary>
    /// Derives from XmlStyle, so it declares its own Rgb, Brgb and Paint.
    /// </summary>
    public class XmlTextStyle : XmlStyle
    {
        /// <summary>
        /// ストローク色
        /// </summary>
        public string Rgb;

        /// <summary>
        /// 充填色
        /// </summary>
        public string Brgb;

        /// <summary>
        /// 0:直線, 1:地形, 2:影付き,3:白枠, 4:黒枠
        /// </summary>
        public string Mode;

        /// <summary>
        /// paint、 background
        /// </summary>
        public string Paint;

        /// <summary>
        /// フォント
        /// </summary>
        public XmlTextFont Font;

        /// <summary>
        /// Size is text in 0.01 mm units, so "1000" means 10 mm.
        /// </summary>
        public class XmlTextFont
        {
            /// <summary>
            /// フォント名称
            /// </summary>
            public string Name;

            /// <summary>
            /// プレーン / ボールド（プレーンの場合は属性が付けられない）
            /// </summary>
            public string Style;

            /// <summary>
            /// フォントサイズ（0.01 mm 単位）
            /// </summary>
            public string Size;
        }
    }
}

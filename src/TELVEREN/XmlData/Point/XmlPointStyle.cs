namespace TELVEREN.XmlData.Point
{
    /// <summary>
    /// Derives from XmlStyle directly, so it has no stroke or fill fields. Icon settings live in
    /// Symbol.
    /// </summary>
    public class XmlPointStyle : XmlStyle
    {
        /// <summary>
        /// シンボル
        /// </summary>
        public XmlPointInfoSymbol Symbol;

        /// <summary>
        /// シンボル
        /// </summary>
        public class XmlPointInfoSymbol
        {
            /// <summary>
            /// XMLから見たアイコンファイルの位置等を含む絶対パス
            /// </summary>
            public string Uri;

            /// <summary>
            /// XML出力フォーマットSJISの場合、GIS出力モードでのサイズ
            /// UTF-8またはUCS-2の場合は設定なし
            /// </summary>
            public string Size;
        }
    }
}

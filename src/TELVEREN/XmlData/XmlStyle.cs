namespace TELVEREN.XmlData
{
    /// <summary>
    /// Base for all layer styles. readStyle fills these fields from the first style element, with
    /// an empty string for each missing tag.
    /// </summary>
    public abstract class XmlStyle
    {
        /// <summary>
        /// 名称
        /// </summary>
        public string Name;

        /// <summary>
        /// 種類
        /// </summary>
        public string Type;

        /// <summary>
        /// 表示状態
        /// </summary>
        public string Display;

        /// <summary>
        /// 以下の属性が有効な場合は 「on」に、無効な場合は「off」に設定
        /// </summary>
        public string Transparent;

        /// <summary>
        /// Raw text of the selection tag; empty when absent.
        /// </summary>
        public string Selection;

        /// <summary>
        /// 表示最大高度
        /// </summary>
        public string DisplayLevel;

        /// <summary>
        /// Value is the nested style element's text and Kind its kind attribute; both are empty
        /// when absent.
        /// </summary>
        public class XmlStyleStyle
        {
            /// <summary>
            /// ポイントスタイルの画像のkind設定なし
            /// </summary>
            public string Kind;

            /// <summary>
            /// ポイントスタイルの画像  設定なし
            /// </summary>
            public string Value;
        }
    }
}

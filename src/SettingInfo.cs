/*
 * Holds all user settings as public fields so XmlSerializer can write and read them. The field
 * initializers are the defaults used on a first run or when the file can't be read, with colours
 * taken from the normal palette in MainWindow.
 */
using System.Windows.Media;

namespace KMeter
{
    /// <summary>
    /// 設定情報（XMLで設定ファイルに保存）
    /// </summary>
    public class SettingInfo
    {
        /// <summary>
        /// The deserializer builds the object first, so a field missing from the XML keeps its
        /// initial value here.
        /// </summary>
        public bool topmost;
        public bool needleShadow;
        /// <summary>
        /// 1 is fully opaque; this value is restored whenever the mouse leaves the gauges.
        /// </summary>
        public double opacity = 1;
        /// <summary>
        /// Scale factor applied to the 200-pixel gauges; 1 keeps their drawn size.
        /// </summary>
        public double size = 1;
        public bool opacityCancel;
        /// <summary>
        /// true places the gauges side by side, false stacks them vertically.
        /// </summary>
        public bool horizontal = true;
        // 1:ノーマル 2:イルミネーション点灯 3:カスタム
        public int colorType = 1;
        public Color colorNeedle = MainWindow.def1ColorNeedle;
        public Color colorShaft = MainWindow.def1ColorShaft;
        public Color colorBackgroundInside = MainWindow.def1ColorBackgroundInside;
        public Color colorBackgroundOutside = MainWindow.def1ColorBackgroundOutside;
        public Color colorMode = MainWindow.def1ColorMode;
        public Color colorScaleWhite = MainWindow.def1ColorScaleWhite;
        public Color colorScaleRed = MainWindow.def1ColorScaleRed;
        public Color colorScaleValue = MainWindow.def1ColorScaleValue;
        public Color colorBorder = MainWindow.def1ColorBorder;
        // ライセンスキー（null:未登録）
        public string licenseKey;
        // 表示するメーターのモード番号（0で終わり）
        public int[] meterType = { 1, 0, 0, 0, 0, 0, 0 };
        // メーターの位置
        public double left;
        /// <summary>
        /// Canvas coordinates of the gauge group, updated when a drag ends.
        /// </summary>
        public double top;
        // 表示言語（null:未設定）
        public string language;
    }
}

/*
 * Runs the options dialog, which loads the shared settings in MainWindow.setInfo into its
 * controls, lets the user edit them, and writes them back only in okButton_Click. The OK button
 * calls it, and so does a successful license registration. Meter modes are split between a shown
 * list and a hidden list, and the mName table maps each mode index stored in setInfo.meterType to
 * its localized caption, so list items are matched by text. changeLang reloads every caption and
 * rebuilds both lists from setInfo, so it drops any list edits not yet saved. settingWinLoadedFlg
 * turns true only at the end of the constructor, which keeps the startup and language handlers
 * from acting on the constructor's own control setup. Startup registration, the settings reset and
 * the language switch take effect at once, not on OK.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace KMeter
{
    /// <summary>
    /// SettingWindow.xaml の相互作用ロジック
    /// </summary>
    public partial class SettingWindow : Window
    {
        // 表示モードの名前
        string[] mName = { "", "CPU使用率" , "物理メモリ使用率" , "仮想メモリ使用率" , "ディスクアクセス率" , "キーボード使用頻度" , "ネットワーク使用率" };
        /// <summary>
        /// Read only in okButton_Click; when true, OK moves the main window's meter grid back to
        /// the canvas origin before the settings are saved.
        /// </summary>
        bool isSyokika;
        /// <summary>
        /// Main window passed to the constructor; used only to reposition its meterGrid in
        /// okButton_Click.
        /// </summary>
        MainWindow mw;
        /// <summary>
        /// Assembly name, used as the caption of the startup registration message boxes.
        /// </summary>
        string aplTitle;
        string lnkFile;
        /// <summary>
        /// False while the constructor fills the controls, so Checked/SelectionChanged events
        /// raised by that setup are ignored by startUpCheckChanged and
        /// comboBoxLanguage_SelectionChanged; set true as the constructor's last step.
        /// </summary>
        bool settingWinLoadedFlg;

        /// <summary>
        /// Order matters here: plain settings first, then the color radios, then the saved colors
        /// (so they replace any preset painted on radio selection), then changeLang, which builds
        /// the mode lists, and last the language combo and the loaded flag.
        /// </summary>
        public SettingWindow(MainWindow _mw)
        {
            InitializeComponent();
            mw = _mw;

            checkBoxTopMost.IsChecked = MainWindow.setInfo.topmost;
            checkBoxNeedleShadow.IsChecked = MainWindow.setInfo.needleShadow;
            sliderOpacity.Value = MainWindow.setInfo.opacity;
            sliderSize.Value = MainWindow.setInfo.size;
            checkBoxOpacityCancel.IsChecked = MainWindow.setInfo.opacityCancel;
            // Updates the license warning label and the Add button color from the shown list as it
            // stands at this point, before changeLang fills it.
            showNoLicenseJudgment();
            // 向きの初期化
            if (MainWindow.setInfo.horizontal)
            {
                // setInfo.horizontal true selects the transverse layout radio; false selects the
                // lengthwise one.
                radioButtonTransverse.IsChecked = true;
            }
            else
            {
                radioButtonLengthwise.IsChecked = true;
            }
            // カラーの初期化
            switch (MainWindow.setInfo.colorType)
            {
                // colorType 1 is the normal preset, 2 the illumination preset, 3 custom; any other
                // value, such as 0 from an empty setting, falls back to normal.
                case 1:
                    RadioButtonColorNormal.IsChecked = true;
                    break;
                case 2:
                    RadioButtonColorIllumination.IsChecked = true;
                    break;
                case 3:
                    RadioButtonColorCustom.IsChecked = true;
                    break;
                default:
                    RadioButtonColorNormal.IsChecked = true;
                    break;
            }
            // Each color button shows its saved color as background; these lines run after the
            // radio selection, so the saved colors are what the buttons end up showing.
            buttonColorNeedle.Background = new SolidColorBrush(MainWindow.setInfo.colorNeedle);
            // The label color is the per-channel bitwise complement of the background so the
            // caption stays readable; for example (255, 0, 0) gives (0, 255, 255) and (32, 32, 32)
            // gives (223, 223, 223).
            buttonColorNeedle.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorNeedle.R, (byte)~MainWindow.setInfo.colorNeedle.G, (byte)~MainWindow.setInfo.colorNeedle.B));
            buttonColorShaft.Background = new SolidColorBrush(MainWindow.setInfo.colorShaft);
            buttonColorShaft.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorShaft.R, (byte)~MainWindow.setInfo.colorShaft.G, (byte)~MainWindow.setInfo.colorShaft.B));
            buttonColorBackgroundInside.Background = new SolidColorBrush(MainWindow.setInfo.colorBackgroundInside);
            buttonColorBackgroundInside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorBackgroundInside.R, (byte)~MainWindow.setInfo.colorBackgroundInside.G, (byte)~MainWindow.setInfo.colorBackgroundInside.B));
            buttonColorBackgroundOutside.Background = new SolidColorBrush(MainWindow.setInfo.colorBackgroundOutside);
            buttonColorBackgroundOutside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorBackgroundOutside.R, (byte)~MainWindow.setInfo.colorBackgroundOutside.G, (byte)~MainWindow.setInfo.colorBackgroundOutside.B));
            buttonColorMode.Background = new SolidColorBrush(MainWindow.setInfo.colorMode);
            buttonColorMode.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorMode.R, (byte)~MainWindow.setInfo.colorMode.G, (byte)~MainWindow.setInfo.colorMode.B));
            buttonColorScaleWhite.Background = new SolidColorBrush(MainWindow.setInfo.colorScaleWhite);
            buttonColorScaleWhite.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorScaleWhite.R, (byte)~MainWindow.setInfo.colorScaleWhite.G, (byte)~MainWindow.setInfo.colorScaleWhite.B));
            buttonColorScaleRed.Background = new SolidColorBrush(MainWindow.setInfo.colorScaleRed);
            buttonColorScaleRed.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorScaleRed.R, (byte)~MainWindow.setInfo.colorScaleRed.G, (byte)~MainWindow.setInfo.colorScaleRed.B));
            buttonColorScaleValue.Background = new SolidColorBrush(MainWindow.setInfo.colorScaleValue);
            buttonColorScaleValue.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorScaleValue.R, (byte)~MainWindow.setInfo.colorScaleValue.G, (byte)~MainWindow.setInfo.colorScaleValue.B));
            buttonColorBorder.Background = new SolidColorBrush(MainWindow.setInfo.colorBorder);
            buttonColorBorder.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.setInfo.colorBorder.R, (byte)~MainWindow.setInfo.colorBorder.G, (byte)~MainWindow.setInfo.colorBorder.B));

            // ライセンス
            if (MainWindow.setInfo.licenseKey != null)
            {
                // A stored key is shown masked and the box and register button are locked, so
                // registration can only happen once per stored key.
                licensekeyPasswordBox.Password = MainWindow.setInfo.licenseKey;
                licensekeyPasswordBox.IsEnabled = false;
                LicenseRegistButton.IsEnabled = false;
            }

            // バージョン情報
            labelProductName.Content = System.Windows.Application.ResourceAssembly.GetName().Name;
            // Store builds get a suffix on the product name; the null-conditional keeps a null
            // Content from throwing.
            if (App.isStoreAplFlg) labelProductName.Content = labelProductName.Content?.ToString() + "（Microsoft Store版）";
            // If the assembly has no version the label reads just "Version : ".
            labelVersion.Content = "Version : " + System.Windows.Application.ResourceAssembly.GetName().Version?.ToString();
            labelCopyright.Content = FileVersionInfo.GetVersionInfo(Assembly.GetExecutingAssembly().Location).LegalCopyright;

            // ショートカットファイルのチェック
            aplTitle = System.Windows.Application.ResourceAssembly.GetName().Name;
            lnkFile = StartupHelper.GetShortcutPath();
            // The check box reflects the real registration state rather than a stored setting; the
            // loaded flag is still false, so this does not register or unregister anything.
            checkBoxStartUp.IsChecked = StartupHelper.IsRegistered();

            // Also builds the shown and hidden mode lists from setInfo.meterType.
            changeLang();

            // Only "ja-JP" selects the Japanese item (index 1); any other value selects index 0.
            // The combo handler ignores this because the loaded flag is still false.
            if (App.language == "ja-JP")
            {
                comboBoxLanguage.SelectedIndex = 1;
            }
            else
            {
                comboBoxLanguage.SelectedIndex = 0;
            }

            // From here on, check box and combo changes are treated as user actions.
            settingWinLoadedFlg = true;
        }

        /// <summary>
        /// Sets every caption from Properties.Resources under the current UI culture and rebuilds
        /// the mode lists from setInfo, so it is called both at construction and after a language
        /// change.
        /// </summary>
        private void changeLang()
        {
            // 表示
            settingWindow.Title = Properties.Resources.Option_オプション設定;
            tabItemView.Header = Properties.Resources.Option_表示;
            checkBoxTopMost.Content = Properties.Resources.Option_表示_常に手前に表示;
            checkBoxNeedleShadow.Content = Properties.Resources.Option_表示_針の残像を表示;
            labelTransparency.Content = Properties.Resources.Option_表示_透明度;
            labelTransparent.Content = Properties.Resources.Option_表示_透明;
            labelOpacity.Content = Properties.Resources.Option_表示_不透明;
            labelSize.Content = Properties.Resources.Option_表示_サイズ;
            labelSmall.Content = Properties.Resources.Option_表示_小;
            labelLarge.Content = Properties.Resources.Option_表示_大;
            checkBoxOpacityCancel.Content = Properties.Resources.Option_表示_マウスを重ねたとき一時的に半透明解除;
            labelLanguage.Content = Properties.Resources.Option_表示_表示言語;
            comboBoxItemJapanese.Content = Properties.Resources.Option_表示_表示言語_日本語;
            comboBoxItemEnglish.Content = Properties.Resources.Option_表示_表示言語_英語;

            // モード
            tabItemMode.Header = Properties.Resources.Option_モード;
            labelHidden.Content = Properties.Resources.Option_モード_非表示;
            labelDisplay.Content = Properties.Resources.Option_モード_表示;
            ButtonItemAdd.Content = Properties.Resources.Option_モード_追加;
            ButtonItemRemove.Content = Properties.Resources.Option_モード_削除;
            ButtonUp.Content = Properties.Resources.Option_モード_上;
            ButtonDown.Content = Properties.Resources.Option_モード_下;
            ButtonDefaultValue.Content = Properties.Resources.Option_モード_既定値に戻す;
            NoLicenseLabel.Content = Properties.Resources.Option_モード_3個以上表示する場合はライセンス登録が必要です;
            LabelSortOrder.Content = Properties.Resources.Option_モード_並び方;
            radioButtonTransverse.Content = Properties.Resources.Option_モード_横方向;
            radioButtonLengthwise.Content = Properties.Resources.Option_モード_縦方向;
            // The resource is a comma-separated list whose position equals the mode index; index 0
            // stands for "no meter", and at least maxMeters + 1 entries are needed for the loops
            // below.
            mName = Properties.Resources.表示モード.Split(',');

            // Both lists are cleared and refilled from setInfo, so moves the user made but has not
            // saved with OK are lost on a language switch.
            ListBoxMeasurementItem.Items.Clear();
            ListBoxViewItem.Items.Clear();
            // 表示リストボックスの初期化
            for (int i = 0; i < MainWindow.maxMeters; i++)
            {
                // Slots are read in order and the first 0 ends the list; for example meterType {3,
                // 1, 0, ...} shows mName[3] then mName[1].
                if (MainWindow.setInfo.meterType[i] == 0) break;
                ListBoxViewItem.Items.Add(mName[MainWindow.setInfo.meterType[i]]);
            }

            // 非表示リストボックスの初期化
            for (int i = 1; i <= MainWindow.maxMeters; i++)
            {
                // A mode goes to the hidden list only if its caption is not already in the shown
                // list; with maxMeters 6 and the example above, modes 2, 4, 5 and 6 become hidden.
                bool sonzai = false;
                for (int j = 0; j < ListBoxViewItem.Items.Count; j++)
                {
                    // Matching is by caption text, which works because both lists were just filled
                    // from the same mName array.
                    if (ListBoxViewItem.Items[j].ToString() == mName[i]) sonzai = true;
                }
                if (!sonzai)
                {
                    ListBoxMeasurementItem.Items.Add(mName[i]);
                }
            }

            // カラー
            tabItemColor.Header = Properties.Resources.Option_カラー;
            RadioButtonColorNormal.Content = Properties.Resources.Option_カラー_ノーマル;
            RadioButtonColorIllumination.Content = Properties.Resources.Option_カラー_イルミネーション点灯;
            RadioButtonColorCustom.Content = Properties.Resources.Option_カラー_カスタム;
            buttonColorNeedle.Content = Properties.Resources.Option_カラー_針;
            buttonColorShaft.Content = Properties.Resources.Option_カラー_針の軸;
            buttonColorBackgroundInside.Content = Properties.Resources.Option_カラー_背景内側;
            buttonColorBackgroundOutside.Content = Properties.Resources.Option_カラー_背景外側;
            buttonColorMode.Content = Properties.Resources.Option_カラー_モード;
            buttonColorScaleWhite.Content = Properties.Resources.Option_カラー_目盛ホワイトゾーン;
            buttonColorScaleRed.Content = Properties.Resources.Option_カラー_目盛レッドゾーン;
            buttonColorScaleValue.Content = Properties.Resources.Option_カラー_目盛数字;
            buttonColorBorder.Content = Properties.Resources.Option_カラー_外枠;

            // その他
            tabItemEtc.Header = Properties.Resources.Option_その他;
            checkBoxStartUp.Content = Properties.Resources.Option_その他_スタートアップメニューに登録;
            buttonInitialize.Content = Properties.Resources.Option_その他_設定を初期化する;

            // ライセンス
            if (App.isStoreAplFlg)
            {
                // Store builds hide the license tab entirely and skip setting its captions.
                tabItemLicense.Visibility = Visibility.Hidden;
            }
            else
            {
                tabItemLicense.Header = Properties.Resources.Option_ライセンス;
                LabelLicensekey.Content = Properties.Resources.Option_ライセンス_ライセンスキー;
                LicenseRegistButton.Content = Properties.Resources.Option_ライセンス_登録;
                // The resource text holds the literal characters "&#xA;" as line-break markers,
                // which are turned into real line breaks here.
                TextBlockExplanation.Text = Properties.Resources.Option_ライセンス_説明.Replace("&#xA;", Environment.NewLine);
            }

            // バージョン情報
            tabItemVersion.Header = Properties.Resources.Option_バージョン情報;

            // OK,キャンセルボタン
            okButton.Content = Properties.Resources.OK;
            // Captions come from resources, so they follow the culture set by the language combo.
            cancelButton.Content = Properties.Resources.キャンセル;

        }

        /// <summary>
        /// Copies every control value back into MainWindow.setInfo and closes the window; it is
        /// also called with null arguments after a successful license registration.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (isSyokika)
            {
                // Moves the meter grid to the canvas origin and lets the main window update its
                // position through printPos.
                Canvas.SetLeft(mw.meterGrid, 0);
                Canvas.SetTop(mw.meterGrid, 0);
                mw.printPos(mw.meterGrid);
            }
            // 最前面に表示
            if (checkBoxTopMost.IsChecked == true)
            {
                MainWindow.setInfo.topmost = true;
            }
            else
            {
                MainWindow.setInfo.topmost = false;
            }
            if (checkBoxNeedleShadow.IsChecked == true)
            {
                MainWindow.setInfo.needleShadow = true;
            }
            else
            {
                MainWindow.setInfo.needleShadow = false;
            }
            // Slider values are stored as they are, with no rounding.
            MainWindow.setInfo.opacity = sliderOpacity.Value;
            MainWindow.setInfo.size = sliderSize.Value;
            if (checkBoxOpacityCancel.IsChecked == true)
            {
                MainWindow.setInfo.opacityCancel = true;
            }
            else
            {
                MainWindow.setInfo.opacityCancel = false;
            }
            // Fills one meterType slot per mName entry: slot i gets the index of the caption at
            // position i of the shown list, or 0 past its end. With mName of length 7 and shown
            // items mName[3], mName[1], the slots become 3, 1, 0, 0, 0, 0, 0, so meterType must
            // have at least mName.Length slots.
            for (int i = 0; i < mName.Length; i++)
            {
                int j = 0;
                if (i < ListBoxViewItem.Items.Count)
                {
                    // The search does not stop at the first match; captions are distinct, so the
                    // result is the single matching index, and text that matches none leaves j at
                    // 0, which ends the list when it is read back.
                    for (int k = 0; k < mName.Length; k++)
                    {
                        if (ListBoxViewItem.Items[i].ToString() == mName[k])
                        {
                            j = k;
                        }
                    }
                }
                MainWindow.setInfo.meterType[i] = j;
            }
            // 向きの設定
            if (radioButtonTransverse.IsChecked == true)
            {
                MainWindow.setInfo.horizontal = true;
            }
            else
            {
                MainWindow.setInfo.horizontal = false;
            }
            // カラー設定
            if (RadioButtonColorNormal.IsChecked == true)
            {
                MainWindow.setInfo.colorType = 1;
                MainWindow.setInfo.colorNeedle = MainWindow.def1ColorNeedle;
                MainWindow.setInfo.colorShaft = MainWindow.def1ColorShaft;
                MainWindow.setInfo.colorBackgroundInside = MainWindow.def1ColorBackgroundInside;
                MainWindow.setInfo.colorBackgroundOutside = MainWindow.def1ColorBackgroundOutside;
                MainWindow.setInfo.colorMode = MainWindow.def1ColorMode;
                MainWindow.setInfo.colorScaleWhite = MainWindow.def1ColorScaleWhite;
                MainWindow.setInfo.colorScaleRed = MainWindow.def1ColorScaleRed;
                MainWindow.setInfo.colorScaleValue = MainWindow.def1ColorScaleValue;
                MainWindow.setInfo.colorBorder = MainWindow.def1ColorBorder;
            }
            else if (RadioButtonColorIllumination.IsChecked == true)
            {
                MainWindow.setInfo.colorType = 2;
                MainWindow.setInfo.colorNeedle = MainWindow.def2ColorNeedle;
                MainWindow.setInfo.colorShaft = MainWindow.def2ColorShaft;
                MainWindow.setInfo.colorBackgroundInside = MainWindow.def2ColorBackgroundInside;
                MainWindow.setInfo.colorBackgroundOutside = MainWindow.def2ColorBackgroundOutside;
                MainWindow.setInfo.colorMode = MainWindow.def2ColorMode;
                MainWindow.setInfo.colorScaleWhite = MainWindow.def2ColorScaleWhite;
                MainWindow.setInfo.colorScaleRed = MainWindow.def2ColorScaleRed;
                MainWindow.setInfo.colorScaleValue = MainWindow.def2ColorScaleValue;
                MainWindow.setInfo.colorBorder = MainWindow.def2ColorBorder;
            }
            else if (RadioButtonColorCustom.IsChecked == true)
            {
                MainWindow.setInfo.colorType = 3;
                // The casts hold because every assignment to these backgrounds in this class uses
                // a SolidColorBrush, and the constructor sets all nine.
                MainWindow.setInfo.colorNeedle = ((System.Windows.Media.SolidColorBrush)buttonColorNeedle.Background).Color;
                MainWindow.setInfo.colorShaft = ((System.Windows.Media.SolidColorBrush)buttonColorShaft.Background).Color;
                MainWindow.setInfo.colorBackgroundInside = ((System.Windows.Media.SolidColorBrush)buttonColorBackgroundInside.Background).Color;
                MainWindow.setInfo.colorBackgroundOutside = ((System.Windows.Media.SolidColorBrush)buttonColorBackgroundOutside.Background).Color;
                MainWindow.setInfo.colorMode = ((System.Windows.Media.SolidColorBrush)buttonColorMode.Background).Color;
                MainWindow.setInfo.colorScaleWhite = ((System.Windows.Media.SolidColorBrush)buttonColorScaleWhite.Background).Color;
                MainWindow.setInfo.colorScaleRed = ((System.Windows.Media.SolidColorBrush)buttonColorScaleRed.Background).Color;
                MainWindow.setInfo.colorScaleValue = ((System.Windows.Media.SolidColorBrush)buttonColorScaleValue.Background).Color;
                MainWindow.setInfo.colorBorder = ((System.Windows.Media.SolidColorBrush)buttonColorBorder.Background).Color;
            }

            // ウィンドウを閉じる
            this.Close();
        }

        /// <summary>
        /// Closes without writing setInfo; changes already applied at once, such as startup
        /// registration, the settings reset, license registration or the language, are not
        /// reverted.
        /// </summary>
        private void cancelButton_Click(object sender, RoutedEventArgs e)
        {
            // ウィンドウを閉じる
            this.Close();
        }

        /// <summary>
        /// UseShellExecute makes the OS open the link's absolute URI with the default handler for
        /// its scheme.
        /// </summary>
        private void hpHyperlink_Click(object sender, RoutedEventArgs e)
        {
            var psInfo = new ProcessStartInfo();
            psInfo.UseShellExecute = true;
            psInfo.FileName = hpHyperlink.NavigateUri.AbsoluteUri;
            Process.Start(psInfo);
        }


        private void Window_Closing(object sender, CancelEventArgs e)
        {

        }

        // 半角数値か判定
        public static bool IsNumeric(string stTarget)
        {
            Double dNum;

            // NumberStyles.Any allows signs, thousands separators, exponent, currency symbol and
            // whitespace, and the null provider means the current culture's formats; for example
            // "1,234.5" parses under en-US.
            return Double.TryParse
              (stTarget, NumberStyles.Any, null, out dNum);
        }

        private void MenuItem_Click(object sender, RoutedEventArgs e)
        {

        }

        /*************************************************
        '   ショートカットファイルのチェックボックス処理
        ' ***********************************************/
        private void checkBoxStartUp_Checked(object sender, RoutedEventArgs e)
        {
            // Checking and unchecking both go through startUpCheckChanged, which reads the new
            // state from the check box.
            startUpCheckChanged();
        }

        private void checkBoxStartUp_Unchecked(object sender, RoutedEventArgs e)
        {
            // Same handler as for checking; see startUpCheckChanged.
            startUpCheckChanged();
        }

        // 表示に追加
        private void ButtonItemAdd_Click(object sender, RoutedEventArgs e)
        {
            // Moves the selected hidden modes to the end of the shown list and leaves exactly the
            // moved items selected there, so they can be reordered or moved back at once.
            ListBoxViewItem.SelectedItems.Clear();
            for (int i = 0; i < ListBoxMeasurementItem.SelectedItems.Count; i++)
            {
                ListBoxViewItem.Items.Add(ListBoxMeasurementItem.SelectedItems[i].ToString());
                ListBoxViewItem.SelectedItems.Add(ListBoxViewItem.Items[ListBoxViewItem.Items.Count-1]);
            }
            // Counts down because each Remove also drops the item from SelectedItems; with two
            // selected, i = 1 removes the second and i = 0 the first, and the index stays valid.
            for (int i = ListBoxMeasurementItem.SelectedItems.Count - 1; i >= 0; i--)
            {
                ListBoxMeasurementItem.Items.Remove(ListBoxMeasurementItem.SelectedItems[i]);
            }
        }
        // 非表示に除く
        private void ButtonItemRemove_Click(object sender, RoutedEventArgs e)
        {
            // Mirror of ButtonItemAdd_Click: moves the selected shown modes to the end of the
            // hidden list and selects them there.
            ListBoxMeasurementItem.SelectedItems.Clear();
            for (int i = 0; i < ListBoxViewItem.SelectedItems.Count; i++)
            {
                ListBoxMeasurementItem.Items.Add(ListBoxViewItem.SelectedItems[i].ToString());
                ListBoxMeasurementItem.SelectedItems.Add(ListBoxMeasurementItem.Items[ListBoxMeasurementItem.Items.Count - 1]);
            }
            // Counts down for the same reason as in ButtonItemAdd_Click.
            for (int i = ListBoxViewItem.SelectedItems.Count - 1; i >= 0; i--)
            {
                ListBoxViewItem.Items.Remove(ListBoxViewItem.SelectedItems[i]);
            }
            // Removing may bring the shown count below the license limit, so the warning and Add
            // button are refreshed.
            showNoLicenseJudgment();
        }
        // 表示したい項目を選択
        private void ListBoxMeasurementItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Add is enabled only with a hidden mode selected; the license check then runs and may
            // disable it again, so the two steps must stay in this order.
            ButtonItemAdd.IsEnabled = false;
            if (ListBoxMeasurementItem.SelectedItems.Count > 0)
            {
                ButtonItemAdd.IsEnabled = true;
            }
            showNoLicenseJudgment();
        }

        /// <summary>
        /// In non-Store builds with no license key and two or more shown modes, Add is disabled,
        /// colored red and the warning label shown, so an unlicensed user can show at most two
        /// meters. Otherwise the Add color follows its enabled state. Store builds return after
        /// hiding the label and leave the Add color unchanged.
        /// </summary>
        private void showNoLicenseJudgment()
        {
            NoLicenseLabel.Visibility = Visibility.Hidden;

            if (App.isStoreAplFlg) return;

            if (MainWindow.setInfo.licenseKey == null && ListBoxViewItem.Items.Count >= 2)
            {
                // ライセンス登録前
                ButtonItemAdd.IsEnabled = false;
                NoLicenseLabel.Visibility = Visibility.Visible;
                ButtonItemAdd.Foreground = System.Windows.Media.Brushes.Red;
            }
            else
            {
                // Black for enabled, dark gray for disabled; this only sets the text color and
                // does not change IsEnabled.
                if (ButtonItemAdd.IsEnabled) ButtonItemAdd.Foreground = System.Windows.Media.Brushes.Black;
                else ButtonItemAdd.Foreground = System.Windows.Media.Brushes.DarkGray;
            }
        }
        // 表示している項目を選択
        private void ListBoxViewItem_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Remove is enabled only if at least one mode would stay shown: more than one item,
            // something selected, and not everything selected. With 3 shown and all 3 selected it
            // stays disabled.
            ButtonItemRemove.IsEnabled = false;
            if (ListBoxViewItem.Items.Count > 1 && ListBoxViewItem.SelectedItems.Count > 0 && ListBoxViewItem.Items.Count > ListBoxViewItem.SelectedItems.Count)
            {
                ButtonItemRemove.IsEnabled = true;
            }

            ButtonUp.IsEnabled = false;
            ButtonDown.IsEnabled = false;
            // Up and Down need exactly one selected item; the item is compared by reference with
            // the first and last entries, so Up is off at the top and Down is off at the bottom.
            if (ListBoxViewItem.Items.Count > 1 && ListBoxViewItem.SelectedItems.Count == 1)
            {
                if (ListBoxViewItem.SelectedItems[0] != ListBoxViewItem.Items[0]) ButtonUp.IsEnabled = true;
                if (ListBoxViewItem.SelectedItems[0] != ListBoxViewItem.Items[ListBoxViewItem.Items.Count - 1]) ButtonDown.IsEnabled = true;
            }
        }
        /// <summary>
        /// Shows only mode 1 and moves modes 2 to maxMeters to the hidden list, in index order;
        /// setInfo changes only if OK is pressed.
        /// </summary>
        private void ButtonDefaultValue_Click(object sender, RoutedEventArgs e)
        {
            ListBoxViewItem.Items.Clear();
            ListBoxViewItem.Items.Add(mName[1]);
            ListBoxMeasurementItem.Items.Clear();
            for (int j = 2; j <= MainWindow.maxMeters; j++)
            {
                ListBoxMeasurementItem.Items.Add(mName[j]);
            }
            showNoLicenseJudgment();
        }
        // 上ボタン
        private void ButtonUp_Click(object sender, RoutedEventArgs e)
        {
            // Swaps the selected item with the one above and reselects it at its new position; n
            // is at least 1 because Up is only enabled for a single selection that is not the
            // first item.
            int n = ListBoxViewItem.SelectedIndex;
            Object objK = ListBoxViewItem.Items[n];
            ListBoxViewItem.Items[n] = ListBoxViewItem.Items[n - 1];
            ListBoxViewItem.Items[n - 1] = objK;
            ListBoxViewItem.SelectedIndex = n - 1;
        }

        // 下ボタン
        private void ButtonDown_Click(object sender, RoutedEventArgs e)
        {
            // Swaps with the item below; n is below the last index because Down is disabled on the
            // last item.
            int n = ListBoxViewItem.SelectedIndex;
            Object objK = ListBoxViewItem.Items[n];
            ListBoxViewItem.Items[n] = ListBoxViewItem.Items[n + 1];
            ListBoxViewItem.Items[n + 1] = objK;
            ListBoxViewItem.SelectedIndex = n + 1;
        }

        /// <summary>
        /// Paints the color buttons with the normal preset so the user sees it; setInfo gets these
        /// colors only in okButton_Click.
        /// </summary>
        private void RadioButtonColorNormal_Checked(object sender, RoutedEventArgs e)
        {
            buttonColorNeedle.Background = new SolidColorBrush(MainWindow.def1ColorNeedle);
            buttonColorNeedle.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorNeedle.R, (byte)~MainWindow.def1ColorNeedle.G, (byte)~MainWindow.def1ColorNeedle.B));
            buttonColorShaft.Background = new SolidColorBrush(MainWindow.def1ColorShaft);
            buttonColorShaft.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorShaft.R, (byte)~MainWindow.def1ColorShaft.G, (byte)~MainWindow.def1ColorShaft.B));
            buttonColorBackgroundInside.Background = new SolidColorBrush(MainWindow.def1ColorBackgroundInside);
            buttonColorBackgroundInside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorBackgroundInside.R, (byte)~MainWindow.def1ColorBackgroundInside.G, (byte)~MainWindow.def1ColorBackgroundInside.B));
            buttonColorBackgroundOutside.Background = new SolidColorBrush(MainWindow.def1ColorBackgroundOutside);
            buttonColorBackgroundOutside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorBackgroundOutside.R, (byte)~MainWindow.def1ColorBackgroundOutside.G, (byte)~MainWindow.def1ColorBackgroundOutside.B));
            buttonColorMode.Background = new SolidColorBrush(MainWindow.def1ColorMode);
            buttonColorMode.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorMode.R, (byte)~MainWindow.def1ColorMode.G, (byte)~MainWindow.def1ColorMode.B));
            buttonColorScaleWhite.Background = new SolidColorBrush(MainWindow.def1ColorScaleWhite);
            buttonColorScaleWhite.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorScaleWhite.R, (byte)~MainWindow.def1ColorScaleWhite.G, (byte)~MainWindow.def1ColorScaleWhite.B));
            buttonColorScaleRed.Background = new SolidColorBrush(MainWindow.def1ColorScaleRed);
            buttonColorScaleRed.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorScaleRed.R, (byte)~MainWindow.def1ColorScaleRed.G, (byte)~MainWindow.def1ColorScaleRed.B));
            buttonColorScaleValue.Background = new SolidColorBrush(MainWindow.def1ColorScaleValue);
            buttonColorScaleValue.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorScaleValue.R, (byte)~MainWindow.def1ColorScaleValue.G, (byte)~MainWindow.def1ColorScaleValue.B));
            buttonColorBorder.Background = new SolidColorBrush(MainWindow.def1ColorBorder);
            buttonColorBorder.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def1ColorBorder.R, (byte)~MainWindow.def1ColorBorder.G, (byte)~MainWindow.def1ColorBorder.B));
        }

        /// <summary>
        /// Same as RadioButtonColorNormal_Checked but with the illumination preset.
        /// </summary>
        private void RadioButtonColorIllumination_Checked(object sender, RoutedEventArgs e)
        {
            buttonColorNeedle.Background = new SolidColorBrush(MainWindow.def2ColorNeedle);
            buttonColorNeedle.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorNeedle.R, (byte)~MainWindow.def2ColorNeedle.G, (byte)~MainWindow.def2ColorNeedle.B));
            buttonColorShaft.Background = new SolidColorBrush(MainWindow.def2ColorShaft);
            buttonColorShaft.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorShaft.R, (byte)~MainWindow.def2ColorShaft.G, (byte)~MainWindow.def2ColorShaft.B));
            buttonColorBackgroundInside.Background = new SolidColorBrush(MainWindow.def2ColorBackgroundInside);
            buttonColorBackgroundInside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorBackgroundInside.R, (byte)~MainWindow.def2ColorBackgroundInside.G, (byte)~MainWindow.def2ColorBackgroundInside.B));
            buttonColorBackgroundOutside.Background = new SolidColorBrush(MainWindow.def2ColorBackgroundOutside);
            buttonColorBackgroundOutside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorBackgroundOutside.R, (byte)~MainWindow.def2ColorBackgroundOutside.G, (byte)~MainWindow.def2ColorBackgroundOutside.B));
            buttonColorMode.Background = new SolidColorBrush(MainWindow.def2ColorMode);
            buttonColorMode.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorMode.R, (byte)~MainWindow.def2ColorMode.G, (byte)~MainWindow.def2ColorMode.B));
            buttonColorScaleWhite.Background = new SolidColorBrush(MainWindow.def2ColorScaleWhite);
            buttonColorScaleWhite.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorScaleWhite.R, (byte)~MainWindow.def2ColorScaleWhite.G, (byte)~MainWindow.def2ColorScaleWhite.B));
            buttonColorScaleRed.Background = new SolidColorBrush(MainWindow.def2ColorScaleRed);
            buttonColorScaleRed.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorScaleRed.R, (byte)~MainWindow.def2ColorScaleRed.G, (byte)~MainWindow.def2ColorScaleRed.B));
            buttonColorScaleValue.Background = new SolidColorBrush(MainWindow.def2ColorScaleValue);
            buttonColorScaleValue.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorScaleValue.R, (byte)~MainWindow.def2ColorScaleValue.G, (byte)~MainWindow.def2ColorScaleValue.B));
            buttonColorBorder.Background = new SolidColorBrush(MainWindow.def2ColorBorder);
            buttonColorBorder.Foreground = new SolidColorBrush(Color.FromRgb((byte)~MainWindow.def2ColorBorder.R, (byte)~MainWindow.def2ColorBorder.G, (byte)~MainWindow.def2ColorBorder.B));
        }

        /// <summary>
        /// Opens the Windows Forms color picker; on OK the scheme switches to custom and the picked
        /// color, with its alpha, is copied channel by channel into a WPF color. Cancel leaves the
        /// button unchanged.
        /// </summary>
        private void buttonColorNeedle_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorNeedle.Background = new SolidColorBrush(c);
                buttonColorNeedle.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the needle shaft color.
        /// </summary>
        private void buttonColorShaft_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorShaft.Background = new SolidColorBrush(c);
                buttonColorShaft.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the inner background color.
        /// </summary>
        private void buttonColorBackgroundInside_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorBackgroundInside.Background = new SolidColorBrush(c);
                buttonColorBackgroundInside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the outer background color.
        /// </summary>
        private void buttonColorBackgroundOutside_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorBackgroundOutside.Background = new SolidColorBrush(c);
                buttonColorBackgroundOutside.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the mode label color.
        /// </summary>
        private void buttonColorMode_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorMode.Background = new SolidColorBrush(c);
                buttonColorMode.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the white scale zone color.
        /// </summary>
        private void buttonColorScaleWhite_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorScaleWhite.Background = new SolidColorBrush(c);
                buttonColorScaleWhite.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the red scale zone color.
        /// </summary>
        private void buttonColorScaleRed_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorScaleRed.Background = new SolidColorBrush(c);
                buttonColorScaleRed.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the scale number color.
        /// </summary>
        private void buttonColorScaleValue_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorScaleValue.Background = new SolidColorBrush(c);
                buttonColorScaleValue.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Same flow as buttonColorNeedle_Click, for the border color.
        /// </summary>
        private void buttonColorBorder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog cd = new System.Windows.Forms.ColorDialog();
            if (cd.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                RadioButtonColorCustom.IsChecked = true;
                Color c = System.Windows.Media.Color.FromArgb(cd.Color.A, cd.Color.R, cd.Color.G, cd.Color.B);
                buttonColorBorder.Background = new SolidColorBrush(c);
                buttonColorBorder.Foreground = new SolidColorBrush(Color.FromRgb((byte)~c.R, (byte)~c.G, (byte)~c.B));
            }
        }

        /// <summary>
        /// Registers or unregisters startup at once and tells the user the result; nothing here
        /// waits for OK.
        /// </summary>
        private void startUpCheckChanged()
        {
            if (!settingWinLoadedFlg) return;

            if (checkBoxStartUp.IsChecked == true)
            {
                try
                {
                    // Success is judged by checking IsRegistered again after Register, not by
                    // Register returning, and any exception is reported as a failure.
                    StartupHelper.Register();
                    if (StartupHelper.IsRegistered())
                    {
                        MessageBox.Show(Properties.Resources.Message_スタートアップに登録しました, aplTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                    else
                    {
                        MessageBox.Show(Properties.Resources.Message_スタートアップへの登録に失敗しました, aplTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                catch (Exception ex)
                {
                    MessageBox.Show(Properties.Resources.Message_スタートアップへの登録に失敗しました + "(" + ex.Message + ")", aplTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            else
            {
                try
                {
                    // Unregisters only when an entry exists. Only IOException is caught and shown
                    // here; other exceptions are not caught in this method.
                    if (StartupHelper.IsRegistered())
                    {
                        StartupHelper.Unregister();
                        MessageBox.Show(Properties.Resources.Message_スタートアップから削除しました, aplTitle, MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
                catch (System.IO.IOException ex)
                {
                    MessageBox.Show(Properties.Resources.Message_スタートアップからの削除に失敗しました + "\n\n" + ex.Message, aplTitle, MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
            // 状態をチェックボックスに反映
            checkBoxStartUp.IsChecked = StartupHelper.IsRegistered();
        }

        // **************************
        // 設定ファイル削除
        // **************************
        private void InitButton_Click(object sender, RoutedEventArgs e)
        {
            // After a Yes answer, writes a temporary batch file that waits 2 seconds, starts this
            // executable again and deletes itself, then shuts the app down; what happens to the
            // settings depends on App.settingDeleteFlg, read elsewhere.
            try
            {
                if (System.Windows.MessageBox.Show(Properties.Resources.Message_KMeterの設定を初期の状態に戻します.Replace("\\n", Environment.NewLine), "KMeter", MessageBoxButton.YesNo, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                {
                    // 一時バッチファイルの作成
                    string batFilePath = System.IO.Path.GetTempFileName() + ".bat";
                    // The 2-second timeout gives this process time to exit before the new instance
                    // starts; the doubled quotes in the verbatim string produce quoted paths, and
                    // start gets an empty window title.
                    string script = $@"
                        @echo off
                        timeout /t 2 /nobreak > NUL
                        start """" ""{Process.GetCurrentProcess().MainModule.FileName}""
                        del ""{batFilePath}""
                    ";
                    // The batch file path is the temp file name with ".bat" added.
                    System.IO.File.WriteAllText(batFilePath, script);

                    // バッチファイルを実行
                    Process.Start(batFilePath);

                    // アプリケーションを終了
                    System.Windows.Application.Current.Shutdown();
                    // Set after Shutdown is requested; Shutdown does not end the process before
                    // this line runs.
                    App.settingDeleteFlg = true;
                }
            }
            catch
            {
            }

        }

        /*************************************************
        '   ライセンス登録処理
        ' ***********************************************/
        private void Button_Click_1(object sender, RoutedEventArgs e)
        {
            // Registers a license: the key counts as valid when ClassEncrypt.DecryptString accepts
            // it with the product name without throwing, and its return value is not used.
            string licensekey = licensekeyPasswordBox.Password.Trim();
            if (licensekey != null)
            {
                string productName = System.Windows.Application.ResourceAssembly.GetName().Name;
                try
                {
                    // ライセンスキーが正しいか確認（復号化）
                    ClassEncrypt.DecryptString(licensekey, productName);
                    // ライセンス登録
                    MainWindow.setInfo.licenseKey = licensekey;
                    // The inputs are locked at once, matching how the constructor shows a stored
                    // key.
                    licensekeyPasswordBox.IsEnabled = false;
                    LicenseRegistButton.IsEnabled = false;
                    // ライセンス登録終了メッセージ
                    System.Windows.MessageBox.Show(Properties.Resources.Message_ライセンス登録に成功しました.Replace("\\n", Environment.NewLine), "KMeter", MessageBoxButton.OK, MessageBoxImage.Information);

                    // 設定を保存して閉じる
                    okButton_Click(null, null);
                    
                }
                catch (Exception)
                {
                    // On failure the stored key is cleared, an error is shown, the UI thread
                    // pauses 3000 ms, and the window closes without saving other edits.
                    MainWindow.setInfo.licenseKey = null;
                    // ライセンス登録失敗メッセージ
                    System.Windows.MessageBox.Show(Properties.Resources.Message_ライセンス登録に失敗しました.Replace("\\n", Environment.NewLine), "KMeter", MessageBoxButton.OK, MessageBoxImage.Error);
                    System.Threading.Thread.Sleep(3000);
                    this.Close();
                }
            }
        }

        /// <summary>
        /// Clicking the license warning label switches to the license tab.
        /// </summary>
        private void NoLicenseLabel_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            // ライセンスタブを表示します。
            tabItemLicense.IsSelected = true;

        }

        /// <summary>
        /// Ignored until construction ends. The selected item's caption is localized, so both
        /// "Japanese" and "日本語" select Japanese; any other caption sets an empty language, which
        /// creates the invariant culture and so uses the default resources.
        /// </summary>
        private void comboBoxLanguage_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (settingWinLoadedFlg)
            {
                ComboBoxItem selectedItem = comboBoxLanguage.SelectedItem as ComboBoxItem;

                if (selectedItem != null)
                {
                    string contentValue = selectedItem.Content.ToString();

                    if (contentValue == "Japanese" || contentValue == "日本語")
                    {
                        App.language = "ja-JP";
                    }
                    else
                    {
                        App.language = "";
                    }

                    // Setting the UI culture makes Properties.Resources lookups return the chosen
                    // language; changeLang then relabels everything and rebuilds the lists from
                    // setInfo. App.language changes immediately and Cancel does not undo it.
                    System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(App.language);
                    changeLang();
                }
            }
        }
    }
}

/*
 * Loads the saved settings at startup, picks the display language, shows the main window, and on
 * exit either deletes the settings file or writes the current settings back to it. The settings
 * sit in the static MainWindow.setInfo, so they have to be loaded here before MainWindow is
 * constructed, because its constructor reads them right away.
 */
using System;
using System.Globalization;
using System.IO;
using System.Windows;
using System.Xml.Serialization;

namespace KMeter
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        // Microsoft Store版か（この版はStore版ではない）
        public static bool isStoreAplFlg = false;
        // 表示言語（"" 英語、"ja-JP" 日本語）
        public static string language;
        // 終了時に設定ファイルを削除する
        public static bool settingDeleteFlg;

        // 設定ファイル
        static string settingFile = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "KMeter", "setting.xml");

        private void Application_Startup(object sender, StartupEventArgs e)
        {
            // 設定ファイルの読み込み（無いか読めないときは初期値）
            try
            {
                // FileMode.Open throws when the file does not exist, and the catch also takes
                // malformed XML, so a first run and an unreadable file both end up with the
                // defaults from SettingInfo.
                using (FileStream fs = new FileStream(settingFile, FileMode.Open))
                {
                    KMeter.MainWindow.setInfo = (SettingInfo)new XmlSerializer(typeof(SettingInfo)).Deserialize(fs);
                }
            }
            catch
            {
                KMeter.MainWindow.setInfo = new SettingInfo();
            }

            // 表示言語（初回はWindowsの表示言語から）
            language = KMeter.MainWindow.setInfo.language;
            if (language == null)
            {
                // Only runs when no language was saved: a Windows UI language of "ja" gives
                // "ja-JP", and anything else gives "", the invariant culture, which selects the
                // English resources.
                language = CultureInfo.CurrentUICulture.TwoLetterISOLanguageName == "ja" ? "ja-JP" : "";
            }
            // Set before the window is created, so the resource strings read in makeMeters already
            // come in the chosen language.
            System.Threading.Thread.CurrentThread.CurrentUICulture = new CultureInfo(language);

            new MainWindow().Show();
        }

        private void Application_Exit(object sender, ExitEventArgs e)
        {
            // 設定を初期化するときは設定ファイルを削除
            if (settingDeleteFlg)
            {
                if (File.Exists(settingFile)) File.Delete(settingFile);
                // Returning here skips the save below, so the deleted file is not written again
                // and the next start falls back to defaults.
                return;
            }

            // 設定ファイルの保存
            KMeter.MainWindow.setInfo.language = language;
            // Creates the settings folder on the first save; FileMode.Create then replaces any old
            // file completely.
            Directory.CreateDirectory(Path.GetDirectoryName(settingFile));
            using (FileStream fs = new FileStream(settingFile, FileMode.Create))
            {
                new XmlSerializer(typeof(SettingInfo)).Serialize(fs, KMeter.MainWindow.setInfo);
            }
        }
    }
}

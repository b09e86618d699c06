/*
 * Adds or removes a shortcut to the running executable in the user's Startup folder, which Windows
 * opens at sign-in. Whether that shortcut file exists is the registered state.
 */
using System;
using System.IO;
using System.Reflection;

namespace KMeter
{
    /// <summary>
    /// スタートアップフォルダのショートカットの登録・削除
    /// </summary>
    public static class StartupHelper
    {
        // ショートカットファイルのパス
        public static string GetShortcutPath()
        {
            // The file name comes from the assembly name, so Register, IsRegistered and Unregister
            // all use one path.
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Startup), Assembly.GetExecutingAssembly().GetName().Name + ".lnk");
        }

        public static bool IsRegistered()
        {
            return File.Exists(GetShortcutPath());
        }

        // WScript.Shell でショートカットを作成（失敗したら例外）
        public static void Register()
        {
            // With throwOnError true, GetTypeFromProgID throws if the COM class is not available;
            // dynamic calls the Windows Script Host shortcut object late-bound.
            dynamic shell = Activator.CreateInstance(Type.GetTypeFromProgID("WScript.Shell", true));
            dynamic shortcut = shell.CreateShortcut(GetShortcutPath());
            shortcut.TargetPath = Environment.ProcessPath;
            shortcut.WorkingDirectory = AppContext.BaseDirectory;
            // Nothing is written to disk until Save creates the .lnk file.
            shortcut.Save();
        }

        public static void Unregister()
        {
            // File.Delete does nothing if the shortcut is already gone.
            File.Delete(GetShortcutPath());
        }
    }
}

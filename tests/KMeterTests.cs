/*
 * xUnit checks that license decryption refuses input that was not made with the key, and that the
 * English and Japanese resource sets stay in step for the language switch.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Resources;
using Xunit;

namespace KMeter
{
    public class KMeterTests
    {
        // 作ったキーはライセンスとして通らない
        [Fact]
        public void madeUpLicenseKeysAreRefused()
        {
            // Three failure routes: an empty string, text that is not Base64, and a well-formed
            // Base64 block not produced with this key.
            Assert.ThrowsAny<Exception>(() => ClassEncrypt.DecryptString("", "KMeter"));
            Assert.ThrowsAny<Exception>(() => ClassEncrypt.DecryptString("not a license key", "KMeter"));
            Assert.ThrowsAny<Exception>(() => ClassEncrypt.DecryptString(Convert.ToBase64String(new byte[16]), "KMeter"));
        }

        // 表示言語の切り替えが頼る日本語と英語のリソース
        [Fact]
        public void bothLanguagesHoldTheSameResources()
        {
            ResourceManager rm = Properties.Resources.ResourceManager;
            // tryParents is false, so each set holds only that culture's own strings and not
            // fallbacks from the neutral resources.
            string[] names(string culture) => rm.GetResourceSet(new CultureInfo(culture), true, false)
                .Cast<DictionaryEntry>().Select(d => (string)d.Key).OrderBy(n => n).ToArray();
            // Equal sorted key lists mean neither language is missing a string the other has.
            Assert.Equal(names(""), names("ja-JP"));

            foreach (string culture in new[] { "", "ja-JP" })
            {
                Properties.Resources.Culture = new CultureInfo(culture);
                string[] mName = Properties.Resources.表示モード.Split(',');
                // Seven entries are the empty filler plus the six modes that timer_Tick's value
                // array and maxMeters expect.
                Assert.Equal(7, mName.Length);
                Assert.Equal("", mName[0]);
                Assert.DoesNotContain("", mName.Skip(1));
            }
            // Culture is set explicitly so these lookups do not depend on the test machine's UI
            // language.
            Properties.Resources.Culture = new CultureInfo("");
            Assert.Equal("Japanese", Properties.Resources.Option_表示_表示言語_日本語);
            Properties.Resources.Culture = new CultureInfo("ja-JP");
            Assert.Equal("日本語", Properties.Resources.Option_表示_表示言語_日本語);
        }
    }
}

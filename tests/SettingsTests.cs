/*
 * Drives FormSettings against the SOFTWARE\QuaveNor.com key under HKEY_LOCAL_MACHINE. Each test
 * writes the CurSkin and CurLang DWORDs, opens the form, reads its labels and combo boxes, clicks
 * OK or Cancel, and then reads back what was saved. Parallel runs are turned off because every
 * test shares this key and the WinForms message loop. One test makes the save fail by dropping
 * rights with seteuid. Another runs Program.Main with a list file and closes the dialog from an
 * Idle handler.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using ComponentFactory.Krypton.Toolkit;
using Microsoft.Win32;
using RenleLia;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace RenleLia.Tests {
    public class SettingsTests {
        private const string KeyPath = @"SOFTWARE\QuaveNor.com";

        public SettingsTests() {
            // Mono keeps HKEY_LOCAL_MACHINE in files under this folder, so the machine's own stays untouched.
            Environment.SetEnvironmentVariable("MONO_REGISTRY_PATH", Path.Combine(Path.GetTempPath(), "RenleLia.Tests.registry"));
        }

        /// <summary>
        /// The skin is stored as its enum number, so Office2010Silver is written as 7.
        /// </summary>
        private static void SaveSettings(PaletteModeManager skin, int lang) {
            using (RegistryKey key = Registry.LocalMachine.CreateSubKey(KeyPath)) {
                key.SetValue("CurSkin", (int)skin, RegistryValueKind.DWord);
                key.SetValue("CurLang", lang, RegistryValueKind.DWord);
            }
        }

        private static int Saved(string name) {
            using (RegistryKey key = Registry.LocalMachine.OpenSubKey(KeyPath)) {
                // The cast holds because values are written as DWORDs, and it throws if the key or
                // value is absent.
                return (int)key.GetValue(name);
            }
        }

        /// <summary>
        /// Show followed by DoEvents lets the form finish loading before the test reads its
        /// controls.
        /// </summary>
        private static FormSettings Open() {
            FormSettings form = new FormSettings();
            form.Show();
            Application.DoEvents();
            return form;
        }

        private static Control Find(Form form, string name) {
            return form.Controls.Find(name, true)[0];
        }

        private static PaletteModeManager Applied(FormSettings form) {
            // The applied palette is read from the private kryptonManager field by reflection.
            FieldInfo manager = typeof(FormSettings).GetField("kryptonManager", BindingFlags.NonPublic | BindingFlags.Instance);
            return ((KryptonManager)manager.GetValue(form)).GlobalPaletteMode;
        }

        /// <summary>
        /// Setting a combo box's Text chooses the item shown with that text. The final assert
        /// requires both OK and Cancel to close the form.
        /// </summary>
        private static void Click(FormSettings form, string button, string skin, string lang) {
            Find(form, "krCB_ChangeSkin").Text = skin;
            Find(form, "krCB_ChangeLang").Text = lang;
            ((Button)Find(form, button)).PerformClick();
            Application.DoEvents();
            Assert.False(form.Visible);
        }

        [Fact]
        public void OpensInSavedLanguageAndSkinAndOkSavesTheBoxes() {
            SaveSettings(PaletteModeManager.Office2010Silver, 2);
            FormSettings form = Open();
            Assert.Equal("Einstellungen", form.Text);
            Assert.Equal("Abbrechen", Find(form, "btn_Cancel").Text);
            Assert.Equal("Wahlen Sie eine Skin-Stil:", Find(form, "krl_ChangeSkin").Text);
            Assert.Equal("Wählen Sie eine Sprache:", Find(form, "krL_ChangeLang").Text);
            Assert.Equal("Deutsch", Find(form, "krCB_ChangeLang").Text);
            Assert.Equal("MS Office 2010 Silver", Find(form, "krCB_ChangeSkin").Text);
            Assert.Equal(PaletteModeManager.Office2010Silver, Applied(form));

            // The skin text is spelled as the combo box shows it.
            Click(form, "btn_OK", "Sparcle Orange", "Polski");
            Assert.Equal((int)PaletteModeManager.SparkleOrange, Saved("CurSkin"));
            // Language numbers come from the form's own mapping: 2 opened as Deutsch, and Polski
            // saves 14.
            Assert.Equal(14, Saved("CurLang"));
        }

        [DllImport("libc")]
        private static extern int seteuid(int euid);

        [Fact]
        public void OkWithoutWriteAccessShowsWhyAndCloses() {
            SaveSettings(PaletteModeManager.Office2007Blue, 0);
            FormSettings form = Open();
            string title = null;
            // The handler records the title of the first modal form and closes it, so the message
            // box returns and Click can finish.
            EventHandler idle = (sender, e) => {
                Form box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                if (box != null) {
                    title = box.Text;
                    box.Close();
                }
            };
            Application.Idle += idle;
            // As the user nobody, the registry folder that root made can be read but not written.
            Assert.Equal(0, seteuid(65534));
            try {
                Click(form, "btn_OK", "System", "Polski");
            } finally {
                // Root rights are restored in finally so later tests can still write the key when
                // Click throws.
                seteuid(0);
                Application.Idle -= idle;
            }
            // Language 0 makes the message box title appear in English.
            Assert.Equal("Settings", title);
        }

        [Fact]
        public void LanguageOutsideTheListShowsEnglish() {
            // Language 15 is past the form's list, so the form falls back to English.
            SaveSettings(PaletteModeManager.SparklePurple, 15);
            FormSettings form = Open();
            Assert.Equal("Settings", form.Text);
            Assert.Equal("Select a language:", Find(form, "krL_ChangeLang").Text);
            Assert.Equal("English", Find(form, "krCB_ChangeLang").Text);
            form.Close();
        }

        [Fact]
        public void OkWithTextMatchingNoItemSavesSparkleBlueAndEnglish() {
            SaveSettings(PaletteModeManager.Office2007Black, 5);
            // When the text matches no item, OK saves SparkleBlue (9) and language 0.
            Click(Open(), "btn_OK", "No such skin", "No such language");
            Assert.Equal((int)PaletteModeManager.SparkleBlue, Saved("CurSkin"));
            Assert.Equal(0, Saved("CurLang"));
        }

        [Fact]
        public void CancelSavesNothing() {
            SaveSettings(PaletteModeManager.Office2007Blue, 3);
            // Cancel must leave the values written just before untouched.
            Click(Open(), "btn_Cancel", "System", "Polski");
            Assert.Equal((int)PaletteModeManager.Office2007Blue, Saved("CurSkin"));
            Assert.Equal(3, Saved("CurLang"));
        }

        [Fact]
        public void NoSavedKeyShowsSparcleBlue() {
            // Both the plain key and the Wow6432Node key are removed, so no saved value is found
            // on either registry view. Passing false avoids an error when a key is already absent.
            Registry.LocalMachine.DeleteSubKeyTree(KeyPath, false);
            Registry.LocalMachine.DeleteSubKeyTree(@"SOFTWARE\Wow6432Node\QuaveNor.com", false);
            FormSettings form = Open();
            Assert.Equal("Sparcle Blue", Find(form, "krCB_ChangeSkin").Text);
            Assert.Equal(PaletteModeManager.SparkleBlue, Applied(form));
            form.Close();
        }

        [Fact]
        public void StartPopsUpTheListCountsThenRunsTheDialog() {
            string path = Path.GetTempFileName();
            // The file holds only the two counts, with no program arrays.
            File.WriteAllText(path, "<Update><TotalCount>2</TotalCount><TotalCount64>1</TotalCount64></Update>");
            string info = null;
            // Main blocks in Application.Run, so the Idle handler captures the popup text while it
            // is visible and closes the dialog so that Run returns.
            EventHandler idle = (sender, e) => {
                QuaveNorNotifierInfo popup = Application.OpenForms.OfType<QuaveNorNotifierInfo>().FirstOrDefault();
                // When the popup is gone, the value seen earlier is kept.
                info = popup != null && popup.Visible ? popup.Info : info;
                Application.OpenForms.OfType<FormSettings>().First().Close();
            };
            Application.Idle += idle;
            Program.Main(new[] { path });
            Application.Idle -= idle;
            Assert.Equal("Programs: 2 (32-bit), 1 (64-bit)", info);
        }
    }
}

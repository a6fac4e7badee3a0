/*
 * Shows a settings dialog for choosing the Krypton skin and the UI language, both kept as integer
 * values under an HKEY_LOCAL_MACHINE key. GetCurLang and GetCurSkin read that key, trying the
 * Wow6432Node path when the first key is missing. The constructor uses the language number to pick
 * captions and applies the stored skin through kryptonManager. SkinToText and TextToSkin convert
 * between palette modes and the skin combo's item texts. The OK handler writes both values back as
 * DWORDs. The language number is simply the item's position in krCB_ChangeLang, so the item order,
 * the constructor's switch cases and the OK handler's search must stay aligned.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Xml.Serialization;
using System.Windows.Forms;
using Microsoft.Win32;
using ComponentFactory.Krypton.Toolkit;

namespace RenleLia {
    public class FormSettings : KryptonForm {
        /// <summary>
        /// Owns kryptonManager; Dispose releases it through this container.
        /// </summary>
        private IContainer components = null;

        /// <summary>
        /// Its GlobalPaletteMode is the skin applied to Krypton controls that use the global
        /// palette; the constructor overwrites the designer's SparkleBlue with the stored value.
        /// </summary>
        private KryptonManager kryptonManager;
        private KryptonPanel kryptonPanel;
        private KryptonButton btn_OK;
        private KryptonButton btn_Cancel;
        /// <summary>
        /// The index of each item is the number stored as CurLang, so inserting or reordering items
        /// changes what saved numbers mean.
        /// </summary>
        private KryptonComboBox krCB_ChangeLang;
        /// <summary>
        /// The item texts must match the strings in SkinToText and TextToSkin exactly, including
        /// the "Sparcle" spelling, or a selection falls back to SparkleBlue.
        /// </summary>
        private KryptonComboBox krCB_ChangeSkin;
        private KryptonLabel krl_ChangeSkin;
        private KryptonLabel krL_ChangeLang;


        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.kryptonManager = new ComponentFactory.Krypton.Toolkit.KryptonManager(this.components);
            this.kryptonPanel = new ComponentFactory.Krypton.Toolkit.KryptonPanel();
            this.krL_ChangeLang = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.krl_ChangeSkin = new ComponentFactory.Krypton.Toolkit.KryptonLabel();
            this.krCB_ChangeLang = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.krCB_ChangeSkin = new ComponentFactory.Krypton.Toolkit.KryptonComboBox();
            this.btn_OK = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            this.btn_Cancel = new ComponentFactory.Krypton.Toolkit.KryptonButton();
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).BeginInit();
            this.kryptonPanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.krCB_ChangeLang)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.krCB_ChangeSkin)).BeginInit();
            this.SuspendLayout();
            // 
            // kryptonManager
            // 
            this.kryptonManager.GlobalPaletteMode = ComponentFactory.Krypton.Toolkit.PaletteModeManager.SparkleBlue;
            // 
            // kryptonPanel
            // 
            this.kryptonPanel.Controls.Add(this.krL_ChangeLang);
            this.kryptonPanel.Controls.Add(this.krl_ChangeSkin);
            this.kryptonPanel.Controls.Add(this.krCB_ChangeLang);
            this.kryptonPanel.Controls.Add(this.krCB_ChangeSkin);
            this.kryptonPanel.Controls.Add(this.btn_OK);
            this.kryptonPanel.Controls.Add(this.btn_Cancel);
            this.kryptonPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.kryptonPanel.Location = new System.Drawing.Point(0, 0);
            this.kryptonPanel.Name = "kryptonPanel";
            this.kryptonPanel.Size = new System.Drawing.Size(436, 198);
            this.kryptonPanel.TabIndex = 0;
            // 
            // krL_ChangeLang
            // 
            this.krL_ChangeLang.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.krL_ChangeLang.Location = new System.Drawing.Point(25, 87);
            this.krL_ChangeLang.Name = "krL_ChangeLang";
            this.krL_ChangeLang.Size = new System.Drawing.Size(107, 19);
            this.krL_ChangeLang.TabIndex = 5;
            this.krL_ChangeLang.Values.Text = "Select a language:";
            // 
            // krl_ChangeSkin
            // 
            this.krl_ChangeSkin.LabelStyle = ComponentFactory.Krypton.Toolkit.LabelStyle.BoldPanel;
            this.krl_ChangeSkin.Location = new System.Drawing.Point(25, 15);
            this.krl_ChangeSkin.Name = "krl_ChangeSkin";
            this.krl_ChangeSkin.Size = new System.Drawing.Size(107, 19);
            this.krl_ChangeSkin.TabIndex = 4;
            this.krl_ChangeSkin.Values.Text = "Select a skin style:";
            // 
            // krCB_ChangeLang
            // 
            this.krCB_ChangeLang.DropDownWidth = 137;
            this.krCB_ChangeLang.Items.AddRange(new object[] {
            "English",
            "Русский",
            "Deutsch",
            "Français",
            "Español",
            "Italiano",
            "Magyar",
            "Беларуская мова",
            "Українська мова",
            "Bahasa Indonesia",
            "हिंदी",
            "العربية",
            "Nederlands",
            "Eλληνικά",
            "Polski"});
            this.krCB_ChangeLang.Location = new System.Drawing.Point(70, 112);
            this.krCB_ChangeLang.Name = "krCB_ChangeLang";
            this.krCB_ChangeLang.Size = new System.Drawing.Size(150, 22);
            this.krCB_ChangeLang.TabIndex = 3;
            this.krCB_ChangeLang.Text = "English";
            // 
            // krCB_ChangeSkin
            // 
            this.krCB_ChangeSkin.DropDownWidth = 130;
            this.krCB_ChangeSkin.Items.AddRange(new object[] {
            "MS Office 2003",
            "MS Office 2007 Black",
            "MS Office 2007 Blue",
            "MS Office 2007 Silver",
            "MS Office 2010 Black",
            "MS Office 2010 Blue",
            "MS Office 2010 Silver",
            "Sparcle Blue",
            "Sparcle Orange",
            "Sparcle Purple",
            "System"});
            this.krCB_ChangeSkin.Location = new System.Drawing.Point(70, 40);
            this.krCB_ChangeSkin.Name = "krCB_ChangeSkin";
            this.krCB_ChangeSkin.Size = new System.Drawing.Size(150, 22);
            this.krCB_ChangeSkin.TabIndex = 2;
            this.krCB_ChangeSkin.Text = "Sparcle Blue";
            // 
            // btn_OK
            // 
            this.btn_OK.Location = new System.Drawing.Point(245, 165);
            this.btn_OK.Name = "btn_OK";
            this.btn_OK.Size = new System.Drawing.Size(82, 32);
            this.btn_OK.TabIndex = 1;
            this.btn_OK.Values.Text = "ОК";
            this.btn_OK.Click += new System.EventHandler(this.btn_OK_Click);
            // 
            // btn_Cancel
            // 
            this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btn_Cancel.Location = new System.Drawing.Point(350, 165);
            this.btn_Cancel.Name = "btn_Cancel";
            this.btn_Cancel.Size = new System.Drawing.Size(82, 32);
            this.btn_Cancel.TabIndex = 0;
            this.btn_Cancel.Values.Text = "Cancel";
            this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
            // 
            // FormSettings
            // 
            this.AcceptButton = this.btn_OK;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btn_Cancel;
            this.ClientSize = new System.Drawing.Size(436, 198);
            this.Controls.Add(this.kryptonPanel);
            this.Name = "FormSettings";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "FormSettings";
            this.Load += new System.EventHandler(this.FormSettings_Load);
            ((System.ComponentModel.ISupportInitialize)(this.kryptonPanel)).EndInit();
            this.kryptonPanel.ResumeLayout(false);
            this.kryptonPanel.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.krCB_ChangeLang)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.krCB_ChangeSkin)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion


        /// <summary>
        /// Opens the key read-only, so nothing is created when it is absent. With neither key
        /// present it returns SparkleBlue.
        /// </summary>
        private PaletteModeManager GetCurSkin() {
            RegistryKey QuaveNor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\QuaveNor.com");
            if (QuaveNor == null)
                QuaveNor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\QuaveNor.com");

            int CurSkin = (int)PaletteModeManager.SparkleBlue;
            if (QuaveNor != null)
                CurSkin = Convert.ToInt32(QuaveNor.GetValue("CurSkin", PaletteModeManager.SparkleBlue));
            // Closed on every path where a key was opened, before the conversion result is
            // returned.
            if (QuaveNor != null)
                QuaveNor.Close();
            return (PaletteModeManager)CurSkin;
        }

        /// <summary>
        /// Same lookup as GetCurSkin for the CurLang value, giving 0 (English) when the key or the
        /// value is absent.
        /// </summary>
        private int GetCurLang() {
            RegistryKey QuaveNor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\QuaveNor.com");
            if (QuaveNor == null)
                QuaveNor = Registry.LocalMachine.OpenSubKey(@"SOFTWARE\Wow6432Node\QuaveNor.com");

            int CurLang = 0;
            if (QuaveNor != null)
                CurLang = Convert.ToInt32(QuaveNor.GetValue("CurLang", 0));
            if (QuaveNor != null)
                QuaveNor.Close();
            return CurLang;
        }

        /// <summary>
        /// Maps each of the eleven palette modes offered in the skin combo to its item text. For
        /// those eleven, TextToSkin(SkinToText(m)) returns m. Any other mode yields "Sparcle Blue".
        /// </summary>
        private string SkinToText(PaletteModeManager nPMM) {
            switch (nPMM) {
                case PaletteModeManager.Office2007Black:
                    return "MS Office 2007 Black";
                case PaletteModeManager.Office2007Blue:
                    return "MS Office 2007 Blue";
                case PaletteModeManager.Office2007Silver:
                    return "MS Office 2007 Silver";
                case PaletteModeManager.ProfessionalOffice2003:
                    return "MS Office 2003";
                case PaletteModeManager.ProfessionalSystem:
                    return "System";
                case PaletteModeManager.Office2010Black:
                    return "MS Office 2010 Black";
                case PaletteModeManager.Office2010Blue:
                    return "MS Office 2010 Blue";
                case PaletteModeManager.Office2010Silver:
                    return "MS Office 2010 Silver";
                case PaletteModeManager.SparklePurple:
                    return "Sparcle Purple";
                case PaletteModeManager.SparkleBlue:
                    return "Sparcle Blue";
                case PaletteModeManager.SparkleOrange:
                    return "Sparcle Orange";
                default:
                    return "Sparcle Blue";
            }
        }
        /// <summary>
        /// Exact, case-sensitive match against the item texts. Text typed into the combo that
        /// matches no case gives SparkleBlue. For example, "MS Office 2010 Blue" gives
        /// Office2010Blue, while "ms office 2010 blue" gives SparkleBlue.
        /// </summary>
        private PaletteModeManager TextToSkin(string sSkin) {
            switch (sSkin) {
                case "MS Office 2007 Black":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Black;
                case "MS Office 2007 Blue":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Blue;
                case "MS Office 2007 Silver":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2007Silver;
                case "MS Office 2003":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.ProfessionalOffice2003;
                case "System":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.ProfessionalSystem;
                case "MS Office 2010 Black":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2010Black;
                case "MS Office 2010 Blue":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2010Blue;
                case "MS Office 2010 Silver":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.Office2010Silver;
                case "Sparcle Purple":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.SparklePurple;
                case "Sparcle Blue":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.SparkleBlue;
                case "Sparcle Orange":
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.SparkleOrange;
                default:
                    return ComponentFactory.Krypton.Toolkit.PaletteModeManager.SparkleBlue;
            }
        }


        /// <summary>
        /// Captions are chosen before InitializeComponent but can only be assigned after it,
        /// because the controls are created there. For example, a stored CurLang of 1 gives a title
        /// of "Настройки" and a language combo showing "Русский". Negative values or values above
        /// 14 fall to the English default.
        /// </summary>
        public FormSettings() {
            // Localization
            string Capt1, Capt2, Capt3, Capt4;
            string Capt5 = "";
            int CurLang = GetCurLang();
            switch (CurLang) {
                // Case numbers equal item positions in krCB_ChangeLang, and Capt5 in each case is
                // that item's exact text.
                case 00:
                    //English
                    Capt1 = "Settings";
                    Capt2 = "Cancel";
                    Capt3 = "Select a skin style:";
                    Capt4 = "Select a language:";
                    Capt5 = "English";
                    break;
                case 01:
                    //Russian
                    Capt1 = "Настройки";
                    Capt2 = "Отмена";
                    Capt3 = "Выберите стиль оформления:";
                    Capt4 = "Выберите язык:";
                    Capt5 = "Русский";
                    break;
                case 02:
                    //German
                    Capt1 = "Einstellungen";
                    Capt2 = "Abbrechen";
                    Capt3 = "Wahlen Sie eine Skin-Stil:";
                    Capt4 = "Wählen Sie eine Sprache:";
                    Capt5 = "Deutsch";
                    break;
                case 03:
                    //French
                    Capt1 = "Paramètres";
                    Capt2 = "Annuler";
                    Capt3 = "Selectionnez un style de peau:";
                    Capt4 = "Sélectionnez une langue:";
                    Capt5 = "Français";
                    break;
                case 04:
                    //Spanish
                    Capt1 = "Ajustes";
                    Capt2 = "Cancelar";
                    Capt3 = "Seleccione un estilo de la piel:";
                    Capt4 = "Seleccione un idioma:";
                    Capt5 = "Español";
                    break;
                case 05:
                    //Italian
                    Capt1 = "Impostazioni";
                    Capt2 = "Cancella";
                    Capt3 = "Selezionare uno stile di pelle:";
                    Capt4 = "Selezionare una lingua:";
                    Capt5 = "Italiano";
                    break;
                case 06:
                    //Hungarian
                    Capt1 = "Beállítások";
                    Capt2 = "Mégse";
                    Capt3 = "Válassz egy témát:";
                    Capt4 = "Válasszon egy nyelvet:";
                    Capt5 = "Magyar";
                    break;
                case 07:
                    //Belarus
                    Capt1 = "Наладкі";
                    Capt2 = "Адмена";
                    Capt3 = "Вылучыце стыль афармлення:";
                    Capt4 = "Абярыце мову:";
                    Capt5 = "Беларуская мова";
                    break;
                case 08:
                    //Ukrainian
                    Capt1 = "Налаштування";
                    Capt2 = "Відміна";
                    Capt3 = "Виберіть стиль оформлення:";
                    Capt4 = "Виберіть мову:";
                    Capt5 = "Українська мова";
                    break;
                case 09:
                    //Indonesian
                    Capt1 = "P'aturan";
                    Capt2 = "Membatalkan";
                    Capt3 = "Pilih gaya kulit:";
                    Capt4 = "Pilih bahasa:";
                    Capt5 = "Bahasa Indonesia";
                    break;
                case 10:
                    //Hindi
                    Capt1 = "सेटिंग्स";
                    Capt2 = "लिए रद्द";
                    Capt3 = "एक त्वचा शैली का चयन करें:";
                    Capt4 = "एक भाषा का चयन करें:";
                    Capt5 = "हिंदी";
                    break;
                case 11:
                    //Arabic
                    Capt1 = "إعدادات";
                    Capt2 = "إلغاء";
                    Capt3 = "تحديد نمط الجلد";
                    Capt4 = "اختر اللغة";
                    Capt5 = "العربية";
                    break;
                case 12:
                    //Dutch
                    Capt1 = "Instellingen";
                    Capt2 = "Annuleren";
                    Capt3 = "Selecteer een huid stijl:";
                    Capt4 = "Selecteer een taal:";
                    Capt5 = "Nederlands";
                    break;
                case 13:
                    //Greek
                    Capt1 = "Ρυθμίσεις";
                    Capt2 = "Ακύρωση";
                    Capt3 = "Επιλέξτε ένα στυλ του δέρματος:";
                    Capt4 = "Επιλέξτε μια γλώσσα:";
                    Capt5 = "Eλληνικά";
                    break;
                case 14:
                    //Polish
                    Capt1 = "Ustawienia";
                    Capt2 = "Anulować";
                    Capt3 = "Wybierz styl skóry:";
                    Capt4 = "Wybierz język:";
                    Capt5 = "Polski";
                    break;
                default:
                    //English
                    Capt1 = "Settings";
                    Capt2 = "Cancel";
                    Capt3 = "Select a skin style:";
                    Capt4 = "Select a language:";
                    Capt5 = "English";
                    break;
            }

            // Builds the controls with the English designer texts, which the next assignments
            // replace; moving those assignments above this call would hit null fields.
            InitializeComponent();

            //Text changes
            Text = Capt1;
            btn_Cancel.Values.Text = Capt2;
            krl_ChangeSkin.Values.Text = Capt3;
            krL_ChangeLang.Values.Text = Capt4;
            // Capt5 is an exact item text, so the OK handler's search maps it back to the same
            // index unless the user changes the selection.
            krCB_ChangeLang.Text = Capt5;

            //Loading the skin setting from Registry
            kryptonManager.GlobalPaletteMode = GetCurSkin();
            // Shows the text of the mode actually applied, so the combo and the live skin agree
            // even when the stored number is unlisted.
            krCB_ChangeSkin.Text = SkinToText(kryptonManager.GlobalPaletteMode);
        }


        /// <summary>
        /// Finds the position of the combo text among the items by comparing strings one by one.
        /// For example, "Deutsch" stops the loop at i = 2. Text matching no item leaves CurLang at
        /// 0, which saves English.
        /// </summary>
        private void btn_OK_Click(object sender, EventArgs e) {
            int CurLang = 0;
            int i;
            for (i = 0; i < krCB_ChangeLang.Items.Count; i++) {
                if (krCB_ChangeLang.Items[i].ToString() == krCB_ChangeLang.Text) {
                    CurLang = i;
                    break;
                }
            }
            // CreateSubKey under HKEY_LOCAL_MACHINE needs write access to that hive; the
            // Wow6432Node path is tried only when the first call returns null, and if both return
            // null nothing is saved while the dialog still closes. Without that access the user is
            // shown why nothing was saved, and the dialog closes too.
            try {
                // CreateSubKey opens the key for writing, creating it first if absent, so a first
                // save works without any prior setup.
                RegistryKey QuaveNor = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\QuaveNor.com");
                if (QuaveNor == null)
                    QuaveNor = Registry.LocalMachine.CreateSubKey(@"SOFTWARE\Wow6432Node\QuaveNor.com");
                if (QuaveNor != null) {
                    // Stores the palette enum's integer, which GetCurSkin casts back directly.
                    // Both values are DWORD, so Convert.ToInt32 in the readers gets integers back.
                    QuaveNor.SetValue("CurSkin", Convert.ToInt32(TextToSkin(krCB_ChangeSkin.Text)), RegistryValueKind.DWord);
                    QuaveNor.SetValue("CurLang", CurLang, RegistryValueKind.DWord);
                    QuaveNor.Close();
                }
            } catch (UnauthorizedAccessException ex) {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            } catch (System.Security.SecurityException ex) {
                MessageBox.Show(ex.Message, Text, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Runs whether or not the save succeeded, so the dialog always closes after OK.
            Close();
            DestroyHandle();
        }

        /// <summary>
        /// Writes nothing, so the stored skin and language stay as they were. Escape reaches this
        /// handler too, because the button is the form's CancelButton.
        /// </summary>
        private void btn_Cancel_Click(object sender, EventArgs e) {
            Close();
            DestroyHandle();
        }

        /// <summary>
        /// Subscribed to Load in InitializeComponent; all loading of settings already happens in
        /// the constructor, before Load fires.
        /// </summary>
        private void FormSettings_Load(object sender, EventArgs e) {

        }

    }
}

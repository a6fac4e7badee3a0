// Stand-in for the Krypton toolkit, which no registry here serves: each control is the plain
// WinForms control it stands for, with only the members that FormSettings uses. The palettes are
// a renderer and are not rebuilt; KryptonManager only keeps the chosen one.
using System.ComponentModel;
using System.Windows.Forms;

namespace ComponentFactory.Krypton.Toolkit {
    /// <summary>
    /// The palettes that FormSettings offers.
    /// </summary>
    public enum PaletteModeManager {
        Office2007Black,
        Office2007Blue,
        Office2007Silver,
        ProfessionalOffice2003,
        ProfessionalSystem,
        Office2010Black,
        Office2010Blue,
        Office2010Silver,
        SparklePurple,
        SparkleBlue,
        SparkleOrange
    }

    /// <summary>
    /// The label styles that FormSettings uses.
    /// </summary>
    public enum LabelStyle {
        BoldPanel
    }

    /// <summary>
    /// The values shown by a control; Text is the control's own Text.
    /// </summary>
    public class ControlValues {
        private readonly Control owner;

        public ControlValues(Control owner) {
            this.owner = owner;
        }

        public string Text {
            get { return owner.Text; }
            set { owner.Text = value; }
        }
    }

    /// <summary>
    /// Keeps the palette chosen for the application.
    /// </summary>
    public class KryptonManager : Component {
        public KryptonManager(IContainer container) {
            container.Add(this);
        }

        public PaletteModeManager GlobalPaletteMode { get; set; }
    }

    /// <summary>
    /// A form.
    /// </summary>
    public class KryptonForm : Form {
    }

    /// <summary>
    /// A panel.
    /// </summary>
    public class KryptonPanel : Panel, ISupportInitialize {
        public void BeginInit() {
        }

        public void EndInit() {
        }
    }

    /// <summary>
    /// A label that sizes itself to its text.
    /// </summary>
    public class KryptonLabel : Label {
        public KryptonLabel() {
            AutoSize = true;
            Values = new ControlValues(this);
        }

        public LabelStyle LabelStyle { get; set; }

        public ControlValues Values { get; private set; }
    }

    /// <summary>
    /// A button.
    /// </summary>
    public class KryptonButton : Button {
        public KryptonButton() {
            Values = new ControlValues(this);
        }

        public ControlValues Values { get; private set; }
    }

    /// <summary>
    /// A combo box.
    /// </summary>
    public class KryptonComboBox : ComboBox, ISupportInitialize {
        public void BeginInit() {
        }

        public void EndInit() {
        }
    }
}

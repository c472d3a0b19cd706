using System.Windows.Forms;

namespace MeltaRel
{
    /// <summary>
    /// Shown while a document is being saved to DNA.
    /// </summary>
    public partial class WaitForm : Form
    {
        public WaitForm()
        {
            InitializeComponent();
        }
    }
}

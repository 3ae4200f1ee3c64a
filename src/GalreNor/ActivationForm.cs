// SHELL: to be written (issue 7)
using System.Windows.Forms;

namespace GalreNor
{
    public class ActivationForm : Form
    {
        public Lisense CurrentLicense;
        public Product CurrentProduct;
    }
}

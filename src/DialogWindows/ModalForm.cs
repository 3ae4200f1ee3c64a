// SHELL: to be written (issue 7)
using System.Windows.Forms;
using GalreNor;

namespace DialogWindows
{
    public class ModalForm : Form
    {
        public void ipTXmilRfI(Lisense license) { }
        public void hO5XdJYQQu(Product product) { }
    }
}

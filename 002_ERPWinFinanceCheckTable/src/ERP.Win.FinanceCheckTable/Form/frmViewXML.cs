/*
 * Empty form whose only setup is the designer-generated InitializeComponent call.
 */
using System.Windows.Forms;

namespace ERP.Win.FinanceCheckTable
{
    public partial class frmViewXML : Form
    {
        public frmViewXML()
        {
            InitializeComponent();
        }
    }
}

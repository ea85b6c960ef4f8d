/*
 * Dialog form whose only behavior beyond its designer layout is closing itself on Close.
 */
using System;
using System.Windows.Forms;

namespace StreamGuard1.forms
{
    public partial class FormNoLicense : Form
    {
        
        public FormNoLicense()
        {
            InitializeComponent();
        }

        private void btnClose_Click(object sender, EventArgs e)
        {
            Close();
        }

    }
}

/*
 * Base form that records whether a configuration dialog is adding or editing an item and offers a
 * control lookup by name.
 */
using System;
using System.Windows.Forms;

namespace StreamGuard1.forms.configuration
{
	/// <summary>
	/// Summary description for FormBase.
	/// </summary>
	public class FormBase : System.Windows.Forms.Form
	{
		/// <summary>
		/// Values meant for ModeType; the setter does not check that one of them is used.
		/// </summary>
		public const String MODE_ADD = "ADD";
		public const String MODE_EDIT = "EDIT";

		private String modeType;

		public FormBase()
		{
		}

		public String ModeType
		{
			get
			{
				return modeType;
			}
			set
			{
				this.modeType = value;
			}
		}

		/// <summary>
		/// This method should find a Control by name.
		/// </summary>
		protected Control getControl(String name)
		{
			// With searchAllChildren set to true, nested containers are searched; when no control
			// matches, indexing the empty array throws IndexOutOfRangeException, and with several
			// matches the first is returned.
			Control[] result = Controls.Find(name, true);
			return result[0];	
		}

		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// FormBase
			// 
			this.ClientSize = new System.Drawing.Size(292, 273);
			this.Name = "FormBase";
			this.Load += new System.EventHandler(this.FormBase_Load);
			this.ResumeLayout(false);

		}

		private void FormBase_Load(object sender, System.EventArgs e)
		{
		
		}
	}
}

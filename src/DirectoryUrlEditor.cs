using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;

namespace FenleZa
{
	public class DirectoryUrlEditor : UrlEditor
	{
		public override object EditValue(ITypeDescriptorContext context,
			IServiceProvider provider, object value)
		{
			string cborig = (string)base.EditValue(context, provider, value);
			// On cancel the editor hands back the value itself, which is kept as it is.
			if ((object)cborig == value) return value;
			
			string tstCbOrig = cborig;
			string[] coK = tstCbOrig.Split('/');
			cborig = "";
			for (int j = 0; j < coK.Length - 1; j++)
			{
				cborig += coK[j];
				cborig += "/";
			}

			return cborig;
		}

		protected override string Caption 
		{
			get { return "Select the directory where the FenleZa folder is located.."; }
		}
	}

	
}

using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Web.UI;
using System.Web.UI.Design;

namespace FenleZa
{
	/// <summary>
	/// Url picker whose chosen value is cut back to its folder, so picking any file inside a
	/// directory selects that directory.
	/// </summary>
	public class DirectoryUrlEditor : UrlEditor
	{
		public override object EditValue(ITypeDescriptorContext context,
			IServiceProvider provider, object value)
		{
			string url = (string)base.EditValue(context, provider, value);
			// On cancel the editor hands back the value itself, which is kept as it is.
			if ((object)url == value) return value;
			
			// Keeps the folder: everything up to and including the last "/".
			string[] parts = url.Split('/');
			// A value without "/" yields an empty string; "~/Include/x.js" gives "~/Include/".
			string folder = "";
			for (int j = 0; j < parts.Length - 1; j++)
			{
				folder += parts[j];
				folder += "/";
			}

			return folder;
		}

		protected override string Caption 
		{
			get { return "Select the directory where the FenleZa folder is located.."; }
		}
	}

	
}

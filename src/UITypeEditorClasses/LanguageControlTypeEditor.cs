/*
 * Fills the drop-down list box with a fixed set of dictionary names that the designer can pick
 * from for DictionaryLanguage. The values are meant to match dictionary file names without the
 * extension. Nothing here checks that such a file exists.
 */
using System;
using System.Web.UI;
using System.ComponentModel;
using System.Web.UI.Design;
using System.Windows.Forms;
using System.ComponentModel.Design;

namespace FenleZa.UITypeEditorClasses
{
	/// <summary>
	/// LanguageControlTypeEditor.
	/// </summary>
	public class LanguageControlTypeEditor: BaseDropDownListTypeEditor
	{
		/// <summary>
		/// Entries are shown in the order they are added.
		/// </summary>
		protected override void FillInList(System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider, System.Windows.Forms.ListBox pListBox)
		{
			pListBox.Items.Add("Afrikaans");
			pListBox.Items.Add("Bahasa Malaysia");
			pListBox.Items.Add("Dansk");
			pListBox.Items.Add("Deutsch");
			pListBox.Items.Add("Cymric");
			pListBox.Items.Add("English (Australia)");
			pListBox.Items.Add("English (Canada)");
			pListBox.Items.Add("English (International)");
			pListBox.Items.Add("English (Legal)");
			pListBox.Items.Add("English (Medical)");
			pListBox.Items.Add("English (Scientific)");
			pListBox.Items.Add("English (UK)");
			pListBox.Items.Add("English (USA)");
			pListBox.Items.Add("Espanol");
			pListBox.Items.Add("Francais");
			pListBox.Items.Add("Gaelic");
			pListBox.Items.Add("Italiano");
			pListBox.Items.Add("Nederlands");
			pListBox.Items.Add("Portugues");
			pListBox.Items.Add("Svenska");
		}
	}
}

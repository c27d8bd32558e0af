/*
 * Holds the drop-down property editors used at design time. The base editor creates a ListBox, has
 * a subclass fill it, selects the current value, and shows the list below the property through the
 * editor service. The first click closes the list, and the item selected at that moment becomes
 * the new value. The editor service is held only for the length of one EditValue call, so that
 * List_Click can close the drop-down. FieldsEditor puts four keywords ahead of the control IDs
 * gathered by its base class, and UILangControlTypeEditor offers a fixed list of language names.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

namespace FenleZa.UITypeEditorClasses
{
	#region UI Binding Classes
	#region BaseDropDownListTypeEditor
	/// <summary>
	/// Summary description for BaseDropDownListTypeEditor.
	/// </summary>
	public abstract class BaseDropDownListTypeEditor : UITypeEditor
	{
		protected abstract void		FillInList( ITypeDescriptorContext pContext, IServiceProvider pProvider, System.Windows.Forms.ListBox pListBox );
		public override UITypeEditorEditStyle GetEditStyle( ITypeDescriptorContext pContext )
		{
			// Without a context or an edited instance, the editor falls back to the base style and
			// no drop-down arrow is offered.
			if ((pContext != null) && (pContext.Instance != null))
				return UITypeEditorEditStyle.DropDown;
			return base.GetEditStyle(pContext);
		}
		public override object EditValue( System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider, object pValue )
		{
			// The provider is also needed, because the editor service comes from it. When any of
			// the three is missing, the value is returned unchanged.
			if ((pContext != null) && (pContext.Instance != null) && (pProvider != null))
			{
				//create an IWindowsFormsEditorService object
				try
				{
					// The service is kept in a field because List_Click receives only a sender and
					// event arguments, yet it must close the drop-down.
					fEdSvc = (System.Windows.Forms.Design.IWindowsFormsEditorService)pProvider.GetService(typeof(System.Windows.Forms.Design.IWindowsFormsEditorService));
		            
					//create a new instance of the ListBox class to use as our
					//UI for editing the instance members. This could just as 
					//easily be a user control that you've created.
					System.Windows.Forms.ListBox lBox = new System.Windows.Forms.ListBox();

					//register our event handler
					lBox.Click += new EventHandler(List_Click);
                    // The list is filled before the current value is selected, so that
                    // SelectedItem can find pValue among the items.
                    this.FillInList(pContext, pProvider, lBox);
					//select the current item
					lBox.SelectedItem = pValue;
		            
					//drop the control down 
					fEdSvc.DropDownControl((System.Windows.Forms.Control)lBox);
                    // The result is whatever item is selected when the list closes, or null if
                    // none is selected.
                    return lBox.SelectedItem;
				}
				finally
				{
					// Clearing the field in finally releases the service even when filling or
					// showing the list throws, so it is not held past this call.
					fEdSvc = null;
				}
			}
            return pValue;
		}

		private System.Windows.Forms.Design.IWindowsFormsEditorService fEdSvc = null;
		//this method handles the event raised by the UI that's been chosen
		//to handle editing our object
		protected  void List_Click(object pSender, EventArgs pArgs)
		{
			//close the drop down
			this.fEdSvc.CloseDropDown();
		}
	}
    #endregion
    #region FieldsEditor
    /// <summary>
    /// Summary description for FieldsEditor.
    /// </summary>
    public class FieldsEditor : BaseControlTypeEditor
    {
        /// <summary>
        /// The base class matches these types with IsInstanceOfType, so subclasses of them qualify
        /// as well, and each control ID is added at most once.
        /// </summary>
        protected override void DefineSupportedTypes()
        {
            this.AddSupportedType(typeof(System.Web.UI.HtmlControls.HtmlTextArea));
            this.AddSupportedType(typeof(System.Web.UI.HtmlControls.HtmlInputText));
            this.AddSupportedType(typeof(System.Web.UI.WebControls.TextBox));
            this.AddSupportedType(typeof(System.Web.UI.WebControls.Label));
            this.AddSupportedType(typeof(SpellTextBox));
        }

        /// <summary>
        /// These keywords always come before the control IDs, because the base class calls this
        /// method before it scans the container.
        /// </summary>
        protected override  void FillInListWithExtras(System.Windows.Forms.ListBox pListBox)
        {
            pListBox.Items.Add("ALL");
            pListBox.Items.Add("TEXTAREAS");
            pListBox.Items.Add("TEXTINPUTS");
            pListBox.Items.Add("EDITORS");
        }
    }
    #endregion


    #region BaseUITypeEditorClasses
    #region UILangControlTypeEditor
    /// <summary>
    /// This editor ignores the context and the provider, and offers the same names in the same
    /// order every time.
    /// </summary>
    public class UILangControlTypeEditor : BaseDropDownListTypeEditor
    {
        protected override void FillInList( System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider, System.Windows.Forms.ListBox pListBox )
        {
            pListBox.Items.Add("Afrikaans");
            pListBox.Items.Add("Albanian");
            pListBox.Items.Add("Arabic");
            pListBox.Items.Add("Belorussian");
            pListBox.Items.Add("Bulgarian");
            pListBox.Items.Add("Catalan");
            pListBox.Items.Add("Chinese");
            pListBox.Items.Add("Traditional Chinese");
            pListBox.Items.Add("Croatian");
            pListBox.Items.Add("Czech");
            pListBox.Items.Add("Danish");
            pListBox.Items.Add("Dutch");
            pListBox.Items.Add("English");
            pListBox.Items.Add("English (Simplified)");
            pListBox.Items.Add("Estonian");
            pListBox.Items.Add("Filipino");
            pListBox.Items.Add("Finnish");
            pListBox.Items.Add("French");
            pListBox.Items.Add("Galician");
            pListBox.Items.Add("German");
            pListBox.Items.Add("Greek");
            pListBox.Items.Add("Hebrew");
            pListBox.Items.Add("Hindi");
            pListBox.Items.Add("Hungarian");
            pListBox.Items.Add("Icelandic");
            pListBox.Items.Add("Indonesian");
            pListBox.Items.Add("Irish");
            pListBox.Items.Add("Italian");
            pListBox.Items.Add("Japanese");
            pListBox.Items.Add("Korean");
            pListBox.Items.Add("Latvian");
            pListBox.Items.Add("Lithuanian");
            pListBox.Items.Add("Macedonian");
            pListBox.Items.Add("Malay");
            pListBox.Items.Add("Maltese");
            pListBox.Items.Add("Norwegian");
            pListBox.Items.Add("Persian");
            pListBox.Items.Add("Polish");
            pListBox.Items.Add("Portuguese");
            pListBox.Items.Add("Romanian");
            pListBox.Items.Add("Russian");
            pListBox.Items.Add("Serbian");
            pListBox.Items.Add("Slovak");
            pListBox.Items.Add("Slovenian");
            pListBox.Items.Add("Spanish");
            pListBox.Items.Add("Swahili");
            pListBox.Items.Add("Swedish");
            pListBox.Items.Add("Thai");
            pListBox.Items.Add("Turkish");
            pListBox.Items.Add("Ukrainian");
            pListBox.Items.Add("Vietnamese");
            pListBox.Items.Add("Welsh");
            pListBox.Items.Add("Yiddish");
        }
    }


    #endregion
    #endregion
	#endregion
}

using System;
using System.Collections;
using System.ComponentModel;
using System.Web.UI;

namespace FenleZa.UITypeEditorClasses
{
	/// <summary>
	/// Drop-down list of keywords followed by the IDs of the controls on the design surface whose
	/// type is, or derives from, one of the supported types.
	/// </summary>
	public abstract class BaseControlTypeEditor: BaseDropDownListTypeEditor
	{
		private ArrayList fSupportedTypes = null;

		protected abstract void DefineSupportedTypes();
		protected abstract void FillInListWithExtras(System.Windows.Forms.ListBox pListBox);

		protected void AddSupportedType(Type pType)
		{
			fSupportedTypes.Add(pType);
		}

		protected override void FillInList(System.ComponentModel.ITypeDescriptorContext pContext, IServiceProvider pProvider, System.Windows.Forms.ListBox pListBox)
		{
			if (fSupportedTypes == null)
			{
				fSupportedTypes = new ArrayList();
				DefineSupportedTypes();
			}
			FillInListWithExtras(pListBox);
			if (pContext.Container == null) return;
			foreach (IComponent component in pContext.Container.Components)
			{
				Control control = component as Control;
				if (control == null || String.IsNullOrEmpty(control.ID)) continue;
				foreach (Type supported in fSupportedTypes)
				{
					if (supported.IsInstanceOfType(control))
					{
						pListBox.Items.Add(control.ID);
						break;
					}
				}
			}
		}
	}
}

/*
 * Design-time support for SpellTextBox. The designer builds its action list once, on first
 * request, and hands back the same collection afterwards. The action list shows InstallationPath
 * and DictionaryLanguage as editable smart-tag properties and adds three Help links that open
 * documentation pages. Action items refer to properties and methods by name string, so renaming a
 * member silently breaks its item.
 */
using System;
using System.Web;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.ComponentModel.Design.Serialization;
using System.Web.UI;
using System.Drawing.Design;
using System.Web.UI.Design;
using System.Security;
using System.Security.Permissions;


namespace FenleZa
{
	#region Designer

	/// <summary>
	/// Callers must have full trust for this designer to be used.
	/// </summary>
	[PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
	public class SpellTextBoxDesigner : ControlDesigner
	{
		private DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				if (actionLists == null)
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new SpellTextBoxActionList(this));		
				}
				return actionLists;
			}
		}

		/// <summary>
		/// The base implementation isn't called, so this designer removes or hides no properties.
		/// </summary>
		protected override void PostFilterProperties(System.Collections.IDictionary properties)
		{
		}
	}

	#endregion

	#region Quick Actions

	public class SpellTextBoxActionList : DesignerActionList
	{
		private SpellTextBox control;
		private ComponentDesigner m_designer;

		private DesignerActionUIService designerActionUISvc = null;

		public SpellTextBoxActionList(ComponentDesigner designer)
			: base(designer.Component)
		{
			m_designer = designer;
			// The result is null if the component isn't a SpellTextBox, and the property accessors
			// below would then throw.
			control = designer.Component as SpellTextBox;

			designerActionUISvc =
				GetService(typeof(DesignerActionUIService)) as DesignerActionUIService;
		}

		// Helper method to retrieve control properties programmatically based on their string names.
		private PropertyDescriptor GetPropertyByName(String propName)
		{
			// An ArgumentException is thrown when the control has no property of that name.
			PropertyDescriptor prop = TypeDescriptor.GetProperties(control)[propName];

			if (prop == null)
				throw new ArgumentException("Matching Component property not found!", propName);
			else
				return prop;
		}

		/// <summary>
		/// The folder editor returns the chosen URL cut after its last "/", or the old value on
		/// cancel.
		/// </summary>
		[Editor(typeof(DirectoryUrlEditor), typeof(UITypeEditor))]
		public string InstallationPath
		{
			get
			{
				return control.InstallationPath;
			}
			set
			{
				// Setting through the property descriptor, rather than straight on the control,
				// lets the designer see the change and persist it.
				GetPropertyByName("InstallationPath").SetValue(control, value);
			}
		}

		[Editor(typeof(UITypeEditorClasses.LanguageControlTypeEditor), typeof(UITypeEditor))]
		public string DictionaryLanguage 
		{
			get
			{
				return control.DictionaryLanguage;
			}
			set
			{
				GetPropertyByName("DictionaryLanguage").SetValue(control, value);
			}
		}

		private void ShowWebsiteManual()
		{
			System.Diagnostics.Process.Start(SpellHelper.DocumentationLink);
		}

		private void ShowWebsiteTutorials()
		{
			System.Diagnostics.Process.Start(SpellHelper.DemosLink);
		}
		
		private void ShowWebsiteContact()
		{
			System.Diagnostics.Process.Start(SpellHelper.ContactLink);
		}

		/// <summary>
		/// Property items must name public properties of this list. Method items name its methods,
		/// and their final true also shows them as designer verbs.
		/// </summary>
		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();

			items.Add(new DesignerActionPropertyItem("InstallationPath", "Install Path", "", "The path where you copied (installed) the FenleZaInclude Directory in your website.  It is simplest normally to keep this as '~/FenleZaInclude'."));
			items.Add(
             new DesignerActionPropertyItem("DictionaryLanguage", "DictionaryLanguage",
				"", "The DictionaryLanguage language which the spellchecker will use.  The default is 'English (International)'.  \r\n\r\nTo change the DictionaryLanguage value, you must first download a new DictionaryLanguage (.dic) file from www.vendor.example, and copy it into the ~/FenleZa/dictionaries directory.  The value should match the file name (excluding the .dic extension).\r\n\r\nTo use multiple dictionaries you can use a comma separated list. E.g. :  'English (Canada), Francais'\r\n\r\nYou can also encode your own dictionaries using the FenleZa DictionaryLanguage encoder (download from www.vendor.example)\r\n\r\nIn addition, you can add words to the list but putting them in the file ~/FenleZa/Dictionaries/custom.txt .  Put 1 word per line, preferably in alphabetical order."));
			items.Add(new DesignerActionHeaderItem("Help"));

			items.Add(
			new DesignerActionMethodItem(this, "ShowWebsiteManual", "Manual...", "Help", "View the FenleZa online manual.", true));

			items.Add(
			new DesignerActionMethodItem(this, "ShowWebsiteTutorials", "Examples...", "Help", "See live demos & source code.", true));
			
			items.Add(
				new DesignerActionMethodItem(this, "ShowWebsiteContact", "Support...", "Help", "Contact the FenleZa Developers", true));
	

			return items;
		}
	}

	#endregion
}

/*
 * Gives the SpellButton control a smart tag at design time. The designer builds its action list
 * collection once, on first request, and that list holds a single SpellButtonActionList. The list
 * exposes two properties of the button, each with its own drop-down editor, and three help
 * commands that open web links. Writes to those properties go through the button's property
 * descriptors rather than direct assignment, so they reach the button the way a property grid edit
 * would.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing.Design;
using System.Web.UI.Design;

namespace FenleZa
{
	/// <summary>
	/// Designer of the WebForms SpellButton: its smart tag offers the install path, the fields to
	/// check and the help links.
	/// </summary>
	public class SpellCheckButtonDesigner : ControlDesigner
	{
		private DesignerActionListCollection actionLists;

		public override DesignerActionListCollection ActionLists
		{
			get
			{
				// The collection is created on the first read and the same instance is returned on
				// every later read.
				if (actionLists == null)
				{
					actionLists = new DesignerActionListCollection();
					actionLists.Add(new SpellButtonActionList(this));
				}
				return actionLists;
			}
		}
	}

	public class SpellButtonActionList : DesignerActionList
	{
		private SpellButton control;

		public SpellButtonActionList(ComponentDesigner designer)
			: base(designer.Component)
		{
			// control is null when the designed component is not a SpellButton.
			control = designer.Component as SpellButton;
		}

		[Editor(typeof(DirectoryUrlEditor), typeof(UITypeEditor))]
		public string InstallationPath
		{
			get { return control.InstallationPath; }
			// The value is set through the property descriptor rather than
			// control.InstallationPath, so the change is made as a designer edit of the button.
			set { TypeDescriptor.GetProperties(control)["InstallationPath"].SetValue(control, value); }
		}

		[Editor(typeof(UITypeEditorClasses.FieldsEditor), typeof(UITypeEditor))]
		public string FieldsToSpellCheck
		{
			get { return control.FieldsToSpellCheck; }
			set { TypeDescriptor.GetProperties(control)["FieldsToSpellCheck"].SetValue(control, value); }
		}

		/// <summary>
		/// Process.Start opens each link with the system's default handler.
		/// </summary>
		private void ShowWebsiteManual() { System.Diagnostics.Process.Start(SpellHelper.DocumentationLink); }
		private void ShowWebsiteTutorials() { System.Diagnostics.Process.Start(SpellHelper.DemosLink); }
		private void ShowWebsiteContact() { System.Diagnostics.Process.Start(SpellHelper.ContactLink); }

		public override DesignerActionItemCollection GetSortedActionItems()
		{
			DesignerActionItemCollection items = new DesignerActionItemCollection();
			// Property items must name a public property of this list exactly, and method items
			// must name a private method of this list, which the designer finds by reflection.
			// Renaming either one removes it from the smart tag. The final true on the method
			// items also offers them as designer verbs.
			items.Add(new DesignerActionPropertyItem("InstallationPath", "Install Path", "", "The path where you copied (installed) the FenleZaInclude Directory in your website."));
			items.Add(new DesignerActionPropertyItem("FieldsToSpellCheck", "Fields To Spell Check", "", "ID or ClientID of the Control to spellcheck. Use commas for multiple."));
			items.Add(new DesignerActionHeaderItem("Help"));
			items.Add(new DesignerActionMethodItem(this, "ShowWebsiteManual", "Manual...", "Help", "View the FenleZa online manual.", true));
			items.Add(new DesignerActionMethodItem(this, "ShowWebsiteTutorials", "Examples...", "Help", "See live demos & source code.", true));
			items.Add(new DesignerActionMethodItem(this, "ShowWebsiteContact", "Support...", "Help", "Contact the FenleZa Developers", true));
			return items;
		}
	}
}

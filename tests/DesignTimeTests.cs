/*
 * Tests the design-time classes without a running designer. EditingContext implements both the
 * property-grid context and the drop-down service, so one object serves as context and provider.
 * It records the items it is shown and picks one of them. The smart-tag test builds the designer
 * without running its constructor, and a third test asks for the toolbox bitmaps of both controls.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.Serialization;
using System.Web.UI.HtmlControls;
using System.Web.UI.WebControls;
using System.Windows.Forms.Design;
using FenleZa.UITypeEditorClasses;
using Xunit;

namespace FenleZa.Tests
{
	public class DesignTimeTests
	{
		[Fact]
		public void FieldsEditorListsKeywordsAndTextControls()
		{
			Container surface = new Container();
			// The Button has an ID but is not a supported type, so only "Comments" and "Notes"
			// should be listed.
			foreach (System.Web.UI.Control control in new System.Web.UI.Control[] { new System.Web.UI.WebControls.TextBox { ID = "Comments" }, new HtmlTextArea { ID = "Notes" }, new System.Web.UI.WebControls.Button { ID = "Send" } })
				surface.Add(control, control.ID);
			// Because the same object is passed as context and provider, GetService hands the
			// editor this object as its drop-down service.
			EditingContext context = new EditingContext { Container = surface, Instance = new SpellButton(), Pick = "Notes" };

			object picked = new FieldsEditor().EditValue(context, context, "ALL");

			// The keywords come first, followed by the matching IDs in the order the container
			// lists them.
			Assert.Equal(new object[] { "ALL", "TEXTAREAS", "TEXTINPUTS", "EDITORS", "Comments", "Notes" }, context.Shown);
			Assert.Equal("Notes", picked);
		}

		[Fact]
		public void SpellButtonSmartTagOffersPathFieldsAndHelp()
		{
			SpellButton button = new SpellButton();
			// Mono's ControlDesigner constructor and Initialize throw NotImplementedException, so the
			// designer is made without them and ComponentDesigner.Initialize, beneath, sets the button.
			SpellCheckButtonDesigner designer = (SpellCheckButtonDesigner)FormatterServices.GetUninitializedObject(typeof(SpellCheckButtonDesigner));
			// OpCodes.Call below makes a non-virtual call, so ComponentDesigner.Initialize runs
			// rather than the ControlDesigner override. The final true skips visibility checks for
			// the dynamic method.
			DynamicMethod initialize = new DynamicMethod("Initialize", null, new[] { typeof(ComponentDesigner), typeof(IComponent) }, GetType().Module, true);
			ILGenerator il = initialize.GetILGenerator();
			il.Emit(OpCodes.Ldarg_0);
			il.Emit(OpCodes.Ldarg_1);
			il.Emit(OpCodes.Call, typeof(ComponentDesigner).GetMethod("Initialize"));
			il.Emit(OpCodes.Ret);
			initialize.Invoke(null, new object[] { designer, button });
			DesignerActionList list = designer.ActionLists[0];

			// Property items are compared by member name and all other items by display name, so
			// the header item appears as "Help".
			string[] names = list.GetSortedActionItems().Cast<DesignerActionItem>().Select(i => i is DesignerActionPropertyItem p ? p.MemberName : i.DisplayName).ToArray();
			Assert.Equal(new[] { "InstallationPath", "FieldsToSpellCheck", "Help", "Manual...", "Examples...", "Support..." }, names);

			// Setting the value through the action list's descriptor must change the button
			// itself.
			TypeDescriptor.GetProperties(list)["InstallationPath"].SetValue(list, "~/Spell/");
			Assert.Equal("~/Spell/", button.InstallationPath);
		}

		[Fact]
		public void ToolboxBitmapsAreEmbedded()
		{
			Assert.NotNull(new ToolboxBitmapAttribute(typeof(SpellTextBox), "Resources.Images.SpellTextBox.bmp").GetImage(typeof(SpellTextBox)));
			Assert.NotNull(new ToolboxBitmapAttribute(typeof(SpellButton), "Resources.Images.SpellButton.bmp").GetImage(typeof(SpellButton)));
		}

		/// <summary>What the designer hands an editor: the edited component, its surface and the drop-down service.</summary>
		class EditingContext : ITypeDescriptorContext, IWindowsFormsEditorService
		{
			public IContainer Container { get; set; }
			public object Instance { get; set; }
			public PropertyDescriptor PropertyDescriptor { get { return null; } }
			public string Pick;
			public object[] Shown;

			public bool OnComponentChanging() { return true; }
			public void OnComponentChanged() { }
			public object GetService(Type serviceType) { return serviceType == typeof(IWindowsFormsEditorService) ? this : null; }

			/// <summary>
			/// The items are recorded exactly as the editor filled them, then Pick is selected, and
			/// EditValue returns that selection.
			/// </summary>
			public void DropDownControl(System.Windows.Forms.Control control)
			{
				System.Windows.Forms.ListBox list = (System.Windows.Forms.ListBox)control;
				Shown = list.Items.Cast<object>().ToArray();
				list.SelectedItem = Pick;
			}
			/// <summary>
			/// No click ever reaches the ListBox in these tests, so there is nothing to close.
			/// </summary>
			public void CloseDropDown() { }
			public System.Windows.Forms.DialogResult ShowDialog(System.Windows.Forms.Form dialog) { return System.Windows.Forms.DialogResult.None; }
		}
	}
}

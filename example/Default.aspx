<%@ Page Language="C#" %>
<%@ Register Assembly="FenleZa" Namespace="FenleZa" TagPrefix="fz" %>
<script runat="server">
	void Done(object sender, EventArgs e)
	{
		Message.Text = "Spell check complete. Words left: " + Server.HtmlEncode((string)((CommandEventArgs)e).CommandArgument);
	}
</script>
<!DOCTYPE html>
<html>
<head><title>FenleZa example</title></head>
<body>
<form id="Main" runat="server">
	<p>Checked as you type:</p>
	<fz:SpellTextBox ID="Story" runat="server" SpellInterval="500" MaxLength="400" />
	<p>Checked by the button:</p>
	<asp:TextBox ID="Letter" runat="server" TextMode="MultiLine" />
	<fz:SpellButton ID="Check" runat="server" FieldsToSpellCheck="Letter" ButtonType="Button" AddWordsToDictionary="Server" OnSpellCheckCompleteEvent="Done" />
	<asp:Label ID="Message" runat="server" />
	<p>Checked by the automator:</p>
	<asp:TextBox ID="Title" runat="server" />
	<fz:SpellAsYouTypeAutomator ID="Automator" runat="server" FieldsToSpellCheck="Title" />
</form>
</body>
</html>

<%@ Page Language="C#" %>
<!DOCTYPE html>
<html>
<head><title>FenleZa helpers</title></head>
<body>
	<textarea id="Story"></textarea>
	<%= new FenleZa.Html.SpellAsYouType { FieldsToSpellCheck = "Story" }.getHtml() %>
	<%= new FenleZa.Html.SpellButton { FieldsToSpellCheck = "Story", ButtonType = FenleZa.Razor.Base.SpellButtonType.Button }.getHtml() %>
</body>
</html>

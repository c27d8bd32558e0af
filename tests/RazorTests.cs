/*
 * Checks the HTML that the Razor SpellButton helper writes for each button type. The output must
 * contain the include script under the given path, a LiveSpellInstance variable, and, after the
 * last script tag, the button element that calls CheckInWindow on that variable.
 */
using System.Text.RegularExpressions;
using Xunit;

namespace FenleZa.Tests
{
	public class RazorTests
	{
		[Theory]
		[InlineData(Razor.Base.SpellButtonType.Button, "<input type=\"button\" value=\"Spell Check\"")]
		[InlineData(Razor.Base.SpellButtonType.Link, "<a ")]
		[InlineData(Razor.Base.SpellButtonType.ImageButton, "<img alt=\"Spell Check\"")]
		public void SpellButtonHtmlHasIncludeInstanceAndButton(Razor.Base.SpellButtonType type, string element)
		{
			string html = new Html.SpellButton { ButtonType = type, InstallationPath = "/Spell" }.getHtml();

			Assert.Contains("<script type='text/javascript' src='/Spell/include.js'></script>", html);
			// The variable name is taken from the output and then reused to check the button's
			// call.
			string id = Regex.Match(html, @"var  (\w+)= new LiveSpellInstance\(\);").Groups[1].Value;
			Assert.NotEqual("", id);
			string button = html.Substring(html.LastIndexOf("</script>"));
			Assert.StartsWith("</script>" + element, button);
			Assert.Contains("try{" + id + ".CheckInWindow();}catch(e){}", button);
			if (type == Razor.Base.SpellButtonType.ImageButton)
			{
				Assert.Contains("src=\"/Spell/themes/buttons/spellicon.gif\"", button);
				// &#39; is an HTML-encoded apostrophe inside the attribute value.
				Assert.Contains("onmouseover=\"this.src=&#39;/Spell/themes/buttons/spelliconover.gif&#39;\"", button);
			}
		}
	}
}

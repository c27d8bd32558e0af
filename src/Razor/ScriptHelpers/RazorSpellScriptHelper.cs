/*
 * Builds the markup shared by both Razor helpers. It emits a script tag that loads include.js from
 * the installation folder. A second inline script writes a setup message into the page when
 * include.js did not define livespell.
 */
using System;
using System.Web;
using FenleZa.Razor.ScriptHelpers;
using FenleZa.Razor.Base;

namespace FenleZa.Razor.ScriptHelpers
{
public class RazorSpellScriptHelper
{
public static string getScriptIncludeHtml(string InstallationPath) {
// Appending "/" and then collapsing "//" gives one trailing slash either way. Both
// "/FenleZaInclude" and "/FenleZaInclude/" become "/FenleZaInclude/include.js".
string st = "<script type='text/javascript' src='"+(InstallationPath + "/").Replace("//","/")+"include.js'></script>";
st +="<script type='text/javascript'> if(typeof(livespell)=='undefined'){document.write('<h4>FenleZa Installation Folder Not Found - Please check the InstallationPath variable is set properly and that the FenleZaInclude folder was copied correctly into your site. <a target=\"_blank\" href=\"http://www.webproofing.example/InstallationForMVCAndRazor\">Help...</a></h4><ul><li>For MVC: The normal installation location and Installation Path is /Content/FenleZaInclude.</li><li>The normal installation location and Installation Path is /FenleZaInclude in the root folder of your site.</li></ul> ')};</script>";
return st;
}
}
}

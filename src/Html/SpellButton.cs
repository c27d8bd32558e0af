/*
 * Exposes the Razor spell button under the Html namespace unchanged.
 */
using System.Web;

namespace FenleZa.Html
{
public class SpellButton : Razor.SpellButton
{
}
}

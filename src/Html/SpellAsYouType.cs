/*
 * Exposes the Razor as-you-type helper under the Html namespace unchanged.
 */
using System.Web;

namespace FenleZa.Html
{
public class SpellAsYouType : Razor.SpellAsYouType
{
}
}

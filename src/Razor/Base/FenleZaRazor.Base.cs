namespace FenleZa.Razor.Base
{
    /// <summary>
    /// These enums repeat the ones in the FenleZa namespace and are separate types.
    /// </summary>
    public enum AddToDicType
    {
        User, Server, None
    }
    public enum ContentMenuClickType
    {
        RightClick, AnyClick
    }


    public enum SpellButtonType
    {
        Button, ImageButton, Link
    } 
}

/*
 * Abstract base for list changes such as renaming; it adds no members beyond ActionChange.
 */
namespace RENDALOR.Toolbox.Server.Declarations.Results.Changes.List
{
    public abstract class ListChange : ActionChange
    {
        protected ListChange()
        {
        }
    }
}

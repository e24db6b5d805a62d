/*
 * Lets callers push new option text into a wrapped object.
 */
namespace Toolbox.AddIn.ScharedObjects
{
    public interface IMarshaledTbObject
    {
        void SetOptions(string newOptions);
    }
}

/*
 * Specializes ToolboxException, passing only a message to its base.
 */
namespace Toolbox.General.Exceptions
{
    public class ToolboxCalculationException : ToolboxException
    {
        public ToolboxCalculationException(string message) : base(message)
        {
        }
    }
}

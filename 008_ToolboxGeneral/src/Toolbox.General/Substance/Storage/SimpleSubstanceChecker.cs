/*
 * Checks cheaply whether a string looks like serialized substance JSON, without parsing it.
 */
namespace Toolbox.General.Substance.Storage
{
    public class SimpleSubstanceChecker : ISimpleSubstanceChecker {
        public bool IsSubstance(string json){
            if (string.IsNullOrEmpty(json)) return false;
            else if (json.StartsWith("{") && json.EndsWith("}")) {
                // Case-sensitive substring search anywhere in the text, so
                // {"version":1,"substance":{}} passes. Text with leading or trailing whitespace
                // fails the brace test.
                return json.IndexOf("version") > -1 && json.IndexOf("substance") > -1;
            } else return false;
        }
    }
}

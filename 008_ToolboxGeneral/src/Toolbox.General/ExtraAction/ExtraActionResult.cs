/*
 * Holds the immutable outcome of an extra action: an explainer string, a payload string and an
 * integer result code. It can be built directly or copied from an API TbExtraActionResult, and it
 * implements both the domain and the API result interfaces.
 */
using System;
using Toolbox.Declarations;
using Toolbox.Docking.Api.ExtraActions;
using Toolbox.General.Objects;

namespace Toolbox.General.ExtraAction
{
    [Serializable]
    public class ExtraActionResult :IToolboxExtraActionResult, ITbExtraActionResult
    {
        /// <summary>
        /// Copies the three API values unchanged.
        /// </summary>
        public ExtraActionResult(TbExtraActionResult apiResult):this(apiResult.Explainer,apiResult.Payload,apiResult.Result)
        {

        }

        public ExtraActionResult(string explainer, string payload,int result)
        {
            Explainer  = explainer;
            Payload    = payload;
            Result    = result;
        }

        public string Explainer { get; }

        public int Result { get; }

        public string Payload { get; }

        /// <summary>
        /// Empty result. 
        /// </summary>
        public static readonly ExtraActionResult EmptyResult = new ExtraActionResult("","",0);
    }
}

/*
 * Serializable pair of a relevance flag and its explanation, letting MarshaledQsar return the
 * out-parameter result as one value.
 */
using System;

namespace Toolbox.AddIn.ScharedObjects.Qsar
{
    [Serializable]
    public sealed class ExplainedResult
    {
        private bool _result;
        private string _explanation;

        public ExplainedResult(bool result, string explanation)
        {
            _result = result;
            _explanation = explanation;
        }

        public bool Result => _result;

        public string Explanation => _explanation;
    }
}

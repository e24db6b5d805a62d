/*
 * Exception that carries only a message and is marked serializable; it adds no fields to
 * Exception.
 */
using System;
using System.Diagnostics.CodeAnalysis;

namespace RENDALOR.MolGraph.Exceptions   {
    [Serializable]
    [SuppressMessage("ReSharper", "SpecifyACultureInStringConversionExplicitly")]
    public class CalculationException: Exception {
        public CalculationException(string msg):base(msg) {
        }
    }
}

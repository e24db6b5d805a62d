/*
 * Holds physical data for one chemical element, using nullable values so that null marks a
 * property with no value, and hands out one shared property library that is built on first request
 * and reused by every later call.
 */
using System;
using Newtonsoft.Json;

namespace RENDALOR.MolGraph.AtomPropertiesLibrary {
    public class AtomProperties {

        public string Name { get; set; }

        public string Symbol { get; set; }

        public double? AtomicWeight { get; set; }//amu

        public double? MeltingPoint { get; set; }//C

        public double? BoilingPoint { get; set; } //C

        public double? AtomicRadius { get; set; }//pm

        public double? CovalentRadius { get; set; }//pm

        public double? PaulingElectronegativity { get; set; }
    }

    public class AtomPropertiesFactory {
        /// <summary>
        /// Every call returns the same instance, because it reads the value of one static Lazy.
        /// </summary>
        public static IAtomPropertiesLibrary GetLibrary() {
            return library.Value;
        }

        /// <summary>
        /// The library is constructed only when Value is first read, and the default Lazy mode
        /// builds it once even when several threads ask for it.
        /// </summary>
        private static readonly Lazy<IAtomPropertiesLibrary> library = new Lazy<IAtomPropertiesLibrary>(()=> new AtomPropertiesLibrary());
    }
}

/*
 * Holds descriptive metadata for one calculator: its name, identity Guid, version, description and
 * attribution text. The constructor fixes Version at 2.0 and fills default attribution strings,
 * and Donator starts as a copy of Author. Version can only be changed inside the class.
 */
using System;

namespace Toolbox.General
{
    public class CalculatorDef
    {
        public CalculatorDef() 
        {
            Version = new Version(2, 0);
            Adopted = "Toolbox 1.0";
            WebSite = "http://modeling.example";
            Author = "Sample Modeling Group, Exampletown";
            Donator = Author;
            Disclaimer = "";
        }

        public string Name { get; set; }
        public Guid Guid { get; set; }

        public Version Version { get; private set; }
        public string Description { get; set; }
        public string Disclaimer { get; set; }
        public string Adopted { get; set; }
        public string WebSite { get; set; }
        public string Author { get; set; }
        public string Donator { get; set; }
    }
}

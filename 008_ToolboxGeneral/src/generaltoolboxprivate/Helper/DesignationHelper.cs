/*
 * Converts designations between a flat text form, where entries are joined by '#', and the ordered
 * designation object form. FromREF17 splits the text, lets DecodeToken classify each piece by its
 * prefix, and builds a rigid path from unprefixed pieces and metadata from prefixed ones, using
 * ParseValue for numbers with an optional unit. ToREF17 goes the other way: it writes the rigid
 * path, then one packed entry per metadata item, and joins them with '#'. ParseStringMetaData
 * separately turns "<OR>"-joined text into multi-value metadata.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using RENDALOR.UoM.Interfaces;
using Toolbox.General.Data;
using Toolbox.General.EndpointTree;
using Toolbox.General.Metadata;
using Toolbox.General.MetaDataLibrary;

namespace Toolbox.General.Helper
{
    /// <summary>
    /// Class providing additional functionality to the designation class
    /// </summary>
    public static class DesignationHelper
    {
        /// <summary>
        /// These prefixes mark a token as string metadata, numeric metadata or a control entry;
        /// DecodeToken treats a token with none of them as a rigid path segment, and PackMetadata
        /// writes the first two back out.
        /// </summary>
        private const string StringMetadataIdentifier = "[s]";
        private const string ValueMetadataIdentifier = "[v]";
        private const string ControlIdentifier = "[c]";
        /// <summary>
        /// The text is split with RemoveEmptyEntries, so "A##B" yields the two tokens "A" and "B".
        /// </summary>
        private const string CategoryToken = "#";

        /// <summary>
        /// Converts the old designation style to the new one
        /// </summary>
        /// <param name="data">The data to be converted</param>
        public static DesignationOrdered FromREF17(string data)
        {
            List<string> tags = new List<string>();
            List<string> rigidPath = new List<string>();

            Description description = new Description();            
            // For example, "Endpoint#Sub#[s]Species:Rat#[v]Dose:5 mg/kg" gives rigid path
            // [Endpoint, Sub], string metadata Species=Rat and numeric metadata Dose=5 in the unit
            // mg/kg.
            string[] splits = data.Split(new string[] { CategoryToken }, StringSplitOptions.RemoveEmptyEntries);

            foreach (string split in splits)
            {
                // DecodeToken throws InvalidOperationException when a prefixed token has no ':',
                // and that exception leaves this method uncaught.
                switch (DecodeToken(split, out string key, out string value))
                {
                    case TokenType.Rigid:
                        rigidPath.Add(key);
                        break;

                    case TokenType.String:
                        description.AddStringMetaData(key, value, (ToolboxMetaDataLibrary)null);
                        // Tags are collected in input order and cover only metadata keys, not
                        // rigid path segments.
                        tags.Add(key);
                        break;

                    case TokenType.Numeric:
                        var data2 = ParseValue(value);
                            
                        // A single numeric value that cannot be parsed makes the whole conversion
                        // return null, rather than a designation with that entry left out.
                        if (data2 == null)
                            return null;
                                
                        description.AddNumericalMetaData(key, data2);
                        tags.Add(key);
                        break;

                    // Control tokens still pass through DecodeToken, so they need a ':', but their
                    // key and value are dropped.
                    case TokenType.Other:
                        break;

                    default:
                        throw new ArgumentOutOfRangeException();
                }
            }

            return new DesignationOrdered(rigidPath, description, tags);
        }

        /// <summary>
        /// Parses a string metadata value.
        /// </summary>
        /// <param name="name"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        public static IStringMetaData ParseStringMetaData(string name, string value)
        {
            if (value.Contains("<OR>"))
            {
                // For example, "a <OR> b" splits into "a " and " b", which are trimmed to "a" and
                // "b"; empty pieces are dropped.
                string[] values = value.Split(new[] { "<OR>" }, StringSplitOptions.RemoveEmptyEntries);
                return new MultiValueStringMetaData(name, values.Select(v => v.Trim(' ')));
            }
            else
                return new MetaDText(name, value);
        }

        /// <summary>
        /// Converts the file back to the old designation file format used in the REF17
        /// </summary>
        /// <param name="designation"></param>
        /// <returns></returns>
        public static string ToREF17(this IDesignation designation)
        {
            // A designation with no rigid path yields an empty string even if it has metadata.
            if (designation.RigidPath.Count == 0)
                return string.Empty;

            // Values are formatted with the invariant culture, matching the invariant parsing in
            // ParseValue, so numbers written here read back the same.
            ToolboxFormatOptions tfo = new ToolboxFormatOptions(CultureInfo.InvariantCulture);
            IFamilyGroup unitFamily = UnitOperations.FamilyGroup;

            List<string> path = new List<string>(designation.RigidPath);

            foreach (IMetaData md in designation.Description.AllMetaData)
            {
                string value = DataValueTools.GetMetaDataText(md, tfo, unitFamily);
                // Data metadata is packed with the [v] prefix and all other metadata with [s], the
                // same prefixes DecodeToken reads.
                path.Add(PackMetadata(md.Name, value, (md is IDataMetaData) /* check the metadata type of the added label.*/));    
            }

            return string.Join(CategoryToken, path);
        }

        /// <summary>
        /// Parses the value
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static IData ParseValue(string str)
        {
            // All comparison characters are removed before parsing, so "<=5 mg" becomes "5 mg".
            string[] ignored = new[] { "<", "=", ">", "<=", ">=" };

            foreach (string ignore in ignored)
                str = str.Replace(ignore, "");

            string[] splits = str.Split(new[] { " " }, StringSplitOptions.RemoveEmptyEntries);

            if (!double.TryParse(splits[0], NumberStyles.Any, CultureInfo.InvariantCulture, out double value))
                return null;

            // With no unit token the value gets the unknown data type. Only the second token is
            // looked up as a unit, and if that lookup returns null the whole result is null.
            IUnitInfo info = NoUnit.UnknownDataType;

            if (splits.Length > 1)
            {
                string unit = splits[1];

                IFamilyGroup iff = UnitOperations.FamilyGroup;
                info = iff.Unit(unit);
            }

            if (info != null)
                return new ToolboxData(value, DataQualifier.None, info);
            else
                return null;
        }

        /// <summary>
        /// Decodes a token for .ref17 files
        /// </summary>
        /// <param name="token"></param>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <returns></returns>
        private static TokenType DecodeToken(string token, out string key, out string value)
        {
            key = null;
            TokenType type;
            if (token.StartsWith(StringMetadataIdentifier))
            {
                token = token.Remove(0, StringMetadataIdentifier.Length);
                type = TokenType.String;
            }
            else if (token.StartsWith(ValueMetadataIdentifier))
            {
                token = token.Remove(0, ValueMetadataIdentifier.Length);
                type = TokenType.Numeric;
            }
            else if (token.StartsWith(ControlIdentifier))
            {
                token = token.Remove(0, ControlIdentifier.Length);
                type = TokenType.Other;
            }
            else
            {
                // A rigid token keeps its whole text as the key and has no value.
                key = token;
                value = null;
                return TokenType.Rigid;
            }

            // The split makes at most two parts, so the value may itself contain ':'; for example,
            // "Time:10:30" gives key "Time" and value "10:30".
            string[] tokens = token.Split(new[] { ':' }, 2);
            if (tokens.Length != 2)
                throw new InvalidOperationException();
            key = tokens[0];
            value = tokens[1];
            return type;
        }

        /// <summary>
        /// Packs the metadata for old-style writing
        /// </summary>
        /// <param name="key"></param>
        /// <param name="value"></param>
        /// <param name="isValueData">Flag of the value is a data</param>
        /// <returns></returns>
        private static string PackMetadata(string key, string value, bool isValueData)
        {
            string token = isValueData ? ValueMetadataIdentifier : StringMetadataIdentifier;
            // For example, key "Dose", value "5 mg/kg" and isValueData true give "[v]Dose:5
            // mg/kg".
            return token + key + ":" + value;
        }

        /// <summary>
        /// Contains the possible token types for old designation files
        /// </summary>
        private enum TokenType
        {
            Rigid,
            String,
            Numeric,
            /// <summary>
            /// Other stands for control tokens, which FromREF17 decodes and then ignores.
            /// </summary>
            Other
        }
    }
}

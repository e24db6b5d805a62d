/*
 * Provides string helpers for parsing SMILES-like query text: splitting at a separator outside
 * brackets, removing outer bracket pairs, reading a balanced bracket group, brace options and
 * leading digits, and cutting out a $[fragment]{options} group. ExtractOasiSmart uses
 * BraKetContent for both the fragment and the options, and asks RBond.ValidBondsQualifier whether
 * the options are a bond marker instead.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.MolGraph.Declarations.Exceptions;
using RENDALOR.MolGraph.Declarations.Parsable;
using RENDALOR.MolGraph.Declarations.Search;

namespace RENDALOR.MolGraph.Declarations.Parsable
{    
    #region Class SmartString
    public static class SmartString
    {
        public static char[] OperationChar = new [] { ';', ',', '!',' ' };

        public const string Brackets = "()[]{}";
        /// <summary>
        /// Splits the string by the character but not into brackets
        /// </summary>
        public static string[] Split(string smiles, char separator)
        {
            List<string> result = new List<string>();
            // The appended separator flushes the last piece through the same branch as the others.
            smiles += separator;
            // Open counts per bracket kind: index 0 for (), 1 for [], 2 for {}.
            int[] brs = new int[Brackets.Length / 2];
            int startInd = 0;
            for (int i = 0; i < smiles.Length; i++)
            {                
                int br = Brackets.IndexOf(smiles[i]);
                if (br >= 0)
                {
                    // An even index in Brackets is an opening bracket; a closing bracket that
                    // drives its count below zero throws.
                    if (br % 2 == 0) // open bracket
                        brs[br / 2]++;
                    else if (--brs[br / 2] < 0)
                        throw new SmartParseException(smiles, $"Corresponding symbol for {Brackets[br]}", i);
                }

                if (smiles[i] == separator && !brs.Any(y => y != 0)) // no opened brackets > symbol not in brackets
                {
                    // Empty pieces are skipped, so 'A,,B' split at ',' gives A and B, and
                    // 'A,(B,C)' gives A and (B,C).
                    if (i > startInd)
                    {
                        result.Add(smiles.Substring(startInd, i - startInd));
                        // A separator just before the appended one means the input ended with a
                        // separator, so 'A,B,' throws.
                        if (i == (smiles.Length - 2))
                        {
                            throw new SmartParseException(smiles, "Missing argument in logical operation:" + smiles, i + 1);
                        }
                    }
                    startInd = i + 1;
                }
            }

            int minW = -1;
            // minW ends at the index of the first bracket kind still open, and Brackets[minW * 2]
            // names its opening character.
            if (brs.Any(x => { minW++; return x > 0; }))
            {
                throw new SmartParseException(smiles, $"Corresponding symbol for {Brackets[minW * 2]}", -1);
            }

            return result.ToArray();
        }

        /// <summary>
        /// Removes outer pairs for as long as Enclosed reports that the whole string is one group:
        /// '((a))' becomes 'a', while '(a)(b)' is left unchanged.
        /// </summary>
        public static string Strip(string smiles, string bra, string ket, string br = null)
        {
            while (Enclosed(smiles, bra, ket, br))
                smiles = smiles.Substring(bra.Length, smiles.Length - bra.Length - ket.Length);
            return smiles;
        }

        /// <summary>
        /// Pairs the n-th br after the opening with the n-th ket, with br defaulting to bra; a ket
        /// that comes before its br closes the opening early and gives false. With '(a)(b)' the ')'
        /// at 2 precedes the '(' at 3, so false; with '((a))' the second ')' ends the string, so
        /// true.
        /// </summary>
        public static bool Enclosed(string smiles, string bra, string ket, string br = null)
        {
            if (!smiles.StartsWith(bra))
                return false;

            if (!smiles.EndsWith(ket))
                return false;

            var bPos = bra.Length;
            var kPos = bPos;
            if (br == null) br = bra;
            while (true)
            {
                bPos = smiles.IndexOf(br, bPos, StringComparison.Ordinal);
                kPos = smiles.IndexOf(ket, kPos, StringComparison.Ordinal);

                if (kPos < bPos)
                    return false;

                if (kPos + ket.Length == smiles.Length)// it is at the end
                    return true;

                bPos++;
                kPos++;
            }
        }

        /// <summary>
        /// Removes one outer pair without checking that the two belong together: '(a)(b)' becomes
        /// 'a)(b'.
        /// </summary>
        public static string StripOuter(string smiles, string bra, string ket)
        {
            if (smiles.StartsWith(bra) && smiles.EndsWith(ket))
            {
                smiles = smiles.Substring(bra.Length, smiles.Length - bra.Length - ket.Length);
            }
            return smiles;
        }


        /// <summary>
        /// Returns atoms numbers of the molecule: [1 2 3 4 5 ..]
        /// </summary>
        /// <param name="molecule"></param>
        /// <returns></returns>
        public static string NumberString(IAtomsGraph<IConnectedAtom> molecule)
        {
            string result = "";
            foreach (var atom in molecule)
                result += $" {atom.Number}";

            return result;
        }

        /// <summary>
        /// Returns the text between the bracket at startPos and its matching closing bracket,
        /// counting nesting: '[C[N]]x' from 0 gives 'C[N]'. Returns false with empty content when
        /// startPos is not the opening bracket, is the last character, or the group never closes.
        /// </summary>
        public static bool BraKetContent(string smiles, int startPos, char bra, char ket, out string content)
        {
            content = string.Empty;
            if (startPos + 1 >= smiles.Length || smiles[startPos] != bra)
                return false;
            var cntr = 0;
            for (var i = startPos; i < smiles.Length; i++)
            {
                if (smiles[i] == bra)
                    cntr++;
                else if (smiles[i] == ket)
                    if (cntr > 1)
                        cntr--;
                    else
                    {
                        content = smiles.Substring(startPos + 1, i - startPos - 1);
                        return true;
                    }
            }
            return false;
        }

        #region Parse options
        /// <summary>
        /// Returns the text from '{' up to the first '}', braces included and without nesting;
        /// returns empty when startPos is not '{' or no '}' follows.
        /// </summary>
        public static string ParseOption(string smiles, int startPos)
        {
            if (startPos >= smiles.Length || smiles[startPos] != '{')
                return string.Empty;

            var pos = startPos;
            for (;;)
            {
                if (++pos >= smiles.Length) return String.Empty; // End of parsing
                if (smiles[pos] == '}') break; // End of parsing
            }
            return smiles.Substring(startPos, pos - startPos + 1);
        }
        #endregion

        /// <summary>
        /// Keeps leading digits only: '12C' gives '12', and text that does not start with a digit
        /// gives an empty string.
        /// </summary>
        public static string ParseNumeric(string smiles)
        {
            string result = "";
            int i = 0;
            while (i < smiles.Length && char.IsDigit(smiles[i]))
            {
                result += smiles[i];
                i++;
            }
            return result;
        }


        #region $ []+ { } notation
        /// <summary>
        /// Checks whether the string contains an expression operator: ; & , $
        /// </summary>
        public static bool IsExpression(this string expression)
        {
            return expression.IndexOfAny(new[] { ';', '&', ',', '$' }) > -1;
        }

        /// <summary>
        ///  Extract a fragment: $[fragment]{options}...          
        /// Returns length of extrcted string characters
        /// </summary>        
        public static int ExtractOasiSmart(string smiles, int startPos, out /*SMILES*/string fragment, out /*SMILES*/string options)
        {
            options = string.Empty;
            if (startPos + 1 >= smiles.Length || smiles[startPos] != '$')
            {
                fragment = string.Empty;
                return 0;
            }

            // An unclosed or empty bracket group throws SmartParseException.
            if (!BraKetContent(smiles, startPos + 1, '[', ']', out fragment) || fragment == string.Empty)
                throw new SmartParseException(smiles, "Not closed or empty: [ ]", startPos + 1);
            int length = fragment.Length + 3; // 2 for $[ + 1 for ] 

            if (!BraKetContent(smiles, startPos + length, '{', '}', out options) || RBond.ValidBondsQualifier("{" + options + "}"))
            {
                options = "";
                return length;
            }
            length += options.Length + 2; // + 2 for { + 1 for }
            return length;
        }
        #endregion
    }
    #endregion
}

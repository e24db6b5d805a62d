using System;
using System.Collections.Generic;
using System.Linq;
using RENDALOR.UoM.Interfaces.ScaleDeclarations;

namespace Toolbox3x.DAL
{
    public class Tb3ScalesReader
    {
        /// <summary>
        /// Reads a count at index, then that many items into sl, and leaves index just past the
        /// last item. For example, index 6 and count 2 read entries 7 and 8 and leave index at 9.
        /// Returns false if the count is missing, not an int, or runs past the list; sl is cleared
        /// even then.
        /// </summary>
        private bool LoadSL(ref int index, List<string> sl, List<string> sourceLst)
        {
            bool ret = false;
            sl.Clear();
            int count;
            if (index >= sourceLst.Count
                || !int.TryParse(sourceLst[index], out count)
                || index+count >= sourceLst.Count)
                return false;
            index++;
            for (int i=0;i<count;i++)
            {
                sl.Add(sourceLst[index]);
                index++;
            }
            return true;
        }
        /// <summary>
        /// Fields are separated by "/\": type, Guid, name, description, base unit, level type, then
        /// for level types 0 and 1 a counted family list and a counted label list. Returns null for
        /// fewer than 8 fields, a non-integer type or level type, bad counts, or a level type
        /// outside 0 to 2.
        /// </summary>
        public ScaleDeclaration ScaleDeclarationFromDelphiOASISString(string line)
        {
            string separator = "/\\";
            string descSeparator = " \\/ ";
            List<string> lst = new List<string>(line.Split(new string[] { separator },
                StringSplitOptions.None));

            int scType;
            if (lst.Count < 8 || !int.TryParse(lst[0], out scType))
                return null;
            Guid id = Guid.Parse(lst[1]);
            string scName = lst[2];
            // " \/ " inside the description stands for a line break.
            string desc = lst[3].Replace(descSeparator, Environment.NewLine);
            string baseUnit = lst[4];
            int levelType;
            if (!int.TryParse(lst[5], out levelType))
                return null;
            List<string> fam = new List<string>();
            List<string> level = new List<string>();
            int index = 6;
            if (levelType == 0 || levelType == 1)
            {
                if (!LoadSL(ref index, fam, lst))
                    return null;
                if (!LoadSL(ref index, level, lst))
                    return null;
            }        

            // Only the first family entry is kept; ratio scales carry no family list, so they get
            // an empty string.
            string family =  fam.Count>0?fam[0]:string.Empty;


            ScaleDeclaration ret = null;
            switch (levelType)
            {
                case 0:                  
                    NominalScaleDeclaration l0 = new NominalScaleDeclaration();        
                    l0.FamilyGroup = family;
                    l0.Identity = id;
                    l0.Name = scName;
                    l0.Labels = level;
                    ret = l0;
                    break;
                case 1:
                   
                    OrdinalScaleDeclaration l1 = new OrdinalScaleDeclaration();
                    l1.FamilyGroup = family;
                    l1.Identity = id;
                    l1.Name = scName;
                    l1.Labels = level;
                    ret = l1;
                    break;
                case 2:
                   
                    RatioScaleDeclaration l2 = new RatioScaleDeclaration();
                    l2.FamilyGroup = family;
                    l2.Identity = id;
                    l2.Name = scName;
                    l2.BaseUnit = baseUnit;
                    ret = l2;
                    break;
                default:
                    return null;
            }
            return ret;
        }

        
    }
}

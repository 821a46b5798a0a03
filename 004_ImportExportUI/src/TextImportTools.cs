/*
 * Splits one line of delimited text into fields. Fields wrapped in double or single quotes keep
 * any separators inside them, and the static ProtectCharList holds those two quote characters.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace ImportExportUI
{
    public class TextImportTools
    {
        #region Fields

        protected static List<Char> m_protectCharList;

        #endregion

        #region Constructor

        static TextImportTools()
        {
            m_protectCharList = new List<char>();
            m_protectCharList.Add('\"');
            m_protectCharList.Add('\'');
        }

        #endregion

        #region Properties

        protected static List<Char> ProtectCharList
        {
            get { return m_protectCharList; }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Single pass whose state is the open quote character, '\0' outside quotes. Spaces are
        /// dropped at the start of a field and before the next separator or the line end. A quote
        /// opens only at a field's start and closes only when the rest of the line is empty or
        /// begins with the separator; anywhere else it is kept as text. Example with ',': a, "b,c"
        /// ,d gives a, b,c and d. Empty middle fields are kept, but an empty last field, as after a
        /// trailing separator, is not added. p_line must not be null.
        /// </summary>
        public static List<String> Split(String p_line, Char p_separator)
        {
            List<String> l_strLst = new List<string>();
            Char l_protectChar = '\0';

            String l_toAdd = string.Empty;
            for (int l_pos = 0; l_pos < p_line.Length; l_pos++)
            {
                Char l_toCheck = p_line[l_pos];
                // l_restString is trimmed, so l_foundEnd also holds when only spaces lie before
                // the next separator.
                String l_restString = (l_pos < (p_line.Length - 1)) ? p_line.Substring(l_pos + 1).Trim() : string.Empty;

                bool l_protectSearching = (string.Empty == l_toAdd);
                bool l_foundEnd = (string.Empty == l_restString) || (p_separator == l_restString[0]);

                if (l_protectChar == (Char)0)
                {
                    if (!ProtectCharList.Contains(l_toCheck))
                    {
                        if (p_separator != l_toCheck)
                        {
                            if ((' ' == l_toCheck) && (l_protectSearching || l_foundEnd))
                            {
                                continue;
                            }

                            l_toAdd += l_toCheck;
                        }
                        else
                        {
                            l_strLst.Add(l_toAdd);
                            l_toAdd = string.Empty;
                        }
                    }
                    else
                    {
                        if (l_protectSearching)
                        {
                            l_protectChar = l_toCheck;
                            continue;
                        }

                        l_toAdd += l_toCheck;
                    }
                }
                else
                {
                    if ((l_protectChar != l_toCheck) || !l_foundEnd)
                    {
                        l_toAdd += l_toCheck;
                        continue;
                    }

                    l_protectChar = (Char)0;
                }
            }

            // Check
            Debug.Assert(string.Empty != l_toAdd);

            if (string.Empty != l_toAdd)
            {
                l_strLst.Add(l_toAdd);
            }

            return l_strLst;
        }

        #endregion
    }
}

/*
 * Recursive-descent JSON parser. JsonDecode makes a parser over the text, ParseValue dispatches on
 * the next non-space character, and each Parse method advances the shared _Index. Any syntax error
 * throws FormatException, which JsonDecode catches to record the failing index and return null.
 * Because valid "null" also returns null, callers tell the two apart by GetLastErrorIndex being
 * -1.
 */
using System;
using System.Collections;
using System.Globalization;
using System.Text;

namespace DesignSkinEditor.Models.JSONLib
{
    /// <summary>
    /// Decodes JSON text: an object gives a Hashtable, an array an ArrayList, a string a string,
    /// a number a double, true and false a bool, and null gives null. Text that cannot be decoded
    /// also gives null; GetLastErrorIndex and GetLastErrorSnippet then tell where it failed.
    /// </summary>
    public sealed class JSON
    {
        private const int SNIPPET_LENGTH = 20;

        /// <summary>
        /// Static, so it reflects only the most recent JsonDecode call.
        /// </summary>
        private static int _LastErrorIndex = -1;
        private static string _LastDecode = string.Empty;

        private readonly string _Text;
        private int _Index;

        private JSON(string Text)
        {
            _Text = Text;
        }

        public static object JsonDecode(string Json)
        {
            // Null input is decoded as empty text, which fails at index 0.
            _LastDecode = (Json == null) ? string.Empty : Json;
            _LastErrorIndex = -1;
            JSON oParser = new JSON(_LastDecode);
            try
            {
                object oResult = oParser.ParseValue();
                oParser.SkipWhiteSpace();
                // Text after a complete value is an error: for "1 x", the number ends at 1,
                // whitespace is skipped to 2, and decoding fails at index 2.
                if (oParser._Index != oParser._Text.Length) throw new FormatException();
                return oResult;
            }
            catch (FormatException)
            {
                // The index is wherever _Index stood when the throw happened. ParseNumber and the
                // unknown-escape case step it back first, so it points at the offending piece.
                _LastErrorIndex = oParser._Index;
                return null;
            }
        }

        /// <summary>
        /// Index in the last decoded text where decoding failed, or -1 when it succeeded.
        /// </summary>
        public static int GetLastErrorIndex()
        {
            return _LastErrorIndex;
        }

        /// <summary>
        /// Up to 20 characters of the last decoded text, from where decoding failed.
        /// </summary>
        public static string GetLastErrorSnippet()
        {
            if (_LastErrorIndex == -1) return string.Empty;
            // The index can equal the text length when input ends early; Min keeps Substring in
            // range and gives an empty snippet in that case.
            int Start = Math.Min(_LastErrorIndex, _LastDecode.Length);
            return _LastDecode.Substring(Start, Math.Min(SNIPPET_LENGTH, _LastDecode.Length - Start));
        }

        private void SkipWhiteSpace()
        {
            while (_Index < _Text.Length && char.IsWhiteSpace(_Text[_Index])) _Index++;
        }

        private char Peek()
        {
            // Skips whitespace before looking, so every caller sees the next significant
            // character, and running out of text is an error.
            SkipWhiteSpace();
            if (_Index >= _Text.Length) throw new FormatException();
            return _Text[_Index];
        }

        private void Expect(char C)
        {
            if (Peek() != C) throw new FormatException();
            _Index++;
        }

        private object ParseValue()
        {
            char C = Peek();
            switch (C)
            {
                case '{': return ParseObject();
                case '[': return ParseArray();
                case '"': return ParseString();
                case 't': ParseWord("true"); return true;
                case 'f': ParseWord("false"); return false;
                case 'n': ParseWord("null"); return null;
            }
            // A number must start with '-' or a digit, so a leading '+' or '.' is rejected.
            if (C == '-' || char.IsDigit(C)) return ParseNumber();
            throw new FormatException();
        }

        private Hashtable ParseObject()
        {
            Hashtable oHash = new Hashtable();
            Expect('{');
            if (Peek() == '}')
            {
                _Index++;
                return oHash;
            }
            while (true)
            {
                // Keys must be strings. A trailing comma before } also fails here, because } is
                // not a quote.
                if (Peek() != '"') throw new FormatException();
                string Key = ParseString();
                Expect(':');
                // A repeated key keeps its last value.
                oHash[Key] = ParseValue();
                if (Peek() == ',')
                {
                    _Index++;
                    continue;
                }
                Expect('}');
                return oHash;
            }
        }

        private ArrayList ParseArray()
        {
            ArrayList oList = new ArrayList();
            Expect('[');
            if (Peek() == ']')
            {
                _Index++;
                return oList;
            }
            while (true)
            {
                // A trailing comma, as in [1,], fails inside ParseValue on the ']'.
                oList.Add(ParseValue());
                if (Peek() == ',')
                {
                    _Index++;
                    continue;
                }
                Expect(']');
                return oList;
            }
        }

        private string ParseString()
        {
            StringBuilder sb = new StringBuilder();
            Expect('"');
            // Characters other than backslash are copied as they are, control characters included.
            while (_Index < _Text.Length)
            {
                char C = _Text[_Index++];
                if (C == '"') return sb.ToString();
                if (C != '\\')
                {
                    sb.Append(C);
                    continue;
                }
                if (_Index >= _Text.Length) break;
                C = _Text[_Index++];
                switch (C)
                {
                    case '"': case '\\': case '/': sb.Append(C); break;
                    case 'b': sb.Append('\b'); break;
                    case 'f': sb.Append('\f'); break;
                    case 'n': sb.Append('\n'); break;
                    case 'r': sb.Append('\r'); break;
                    case 't': sb.Append('\t'); break;
                    case 'u':
                        int Code;
                        if (_Index + 4 > _Text.Length || !int.TryParse(_Text.Substring(_Index, 4), NumberStyles.HexNumber, CultureInfo.InvariantCulture, out Code))
                            throw new FormatException();
                        sb.Append((char)Code);
                        _Index += 4;
                        break;
                    default:
                        // Steps back so the error index points at the unknown escape letter.
                        _Index--;
                        throw new FormatException();
                }
            }
            // Reached when the text ends before the closing quote or right after a backslash.
            throw new FormatException();
        }

        private double ParseNumber()
        {
            int Start = _Index;
            while (_Index < _Text.Length && "+-0123456789.eE".IndexOf(_Text[_Index]) != -1) _Index++;
            double Result;
            if (!double.TryParse(_Text.Substring(Start, _Index - Start), NumberStyles.Float, CultureInfo.InvariantCulture, out Result))
            {
                // Resets the index so the error points at the start of the number.
                _Index = Start;
                throw new FormatException();
            }
            return Result;
        }

        private void ParseWord(string Word)
        {
            // Compares only the word's length, so "tru" at the end of the text fails, while
            // "truex" matches here and fails later on the x.
            if (string.CompareOrdinal(_Text, _Index, Word, 0, Word.Length) != 0) throw new FormatException();
            _Index += Word.Length;
        }
    }
}

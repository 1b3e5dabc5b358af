/*
 * Validates a name-like word. The constructor loads word lists from resource paths, skips any path
 * that fails to load, and splits each on line endings. CheckWord rejects words containing
 * characters outside Hangul syllables, ASCII letters, digits and underscore. It then reports a
 * swear word when the list holds the word exactly or after its digits are removed. List lookups
 * are exact, case-sensitive string matches.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Common.Utility;
using UnityEngine;

namespace Utility
{
    public class WordChecker
    {
        private Regex _allCheckRegex;
        private List<string> fuckingWordList;

        public enum CheckResult
        {
            Success,

            InvalidChar,

            SwearWord,
        }

        public WordChecker(params string[] filePaths)
        {
            _allCheckRegex = new Regex("[가-힣a-zA-Z0-9_]");
            fuckingWordList = new List<string>();
            for (int i = 0; i < filePaths.Length; ++i)
            {
                var engCheck = FileUtil.LoadResource<TextAsset>(filePaths[i]);
                if (null == engCheck)
                    continue;
                // Splits on either line ending, so a list file reads the same on every platform.
                fuckingWordList.AddRange(engCheck.text.Split(new[] { "\r\n", "\n" },
                    System.StringSplitOptions.None));
            }
        }

        public CheckResult CheckWord(string word)
        {
            // Each match is one allowed character, so the count equals Length only when every
            // character is allowed; for example "ab!" gives 2 matches against 3 characters.
            if (_allCheckRegex.Matches(word).Count != word.Length)
            {
                return CheckResult.InvalidChar;
            }
            else if (true == fuckingWordList.Contains(word))
            {
                return CheckResult.SwearWord;
            }
            else if (true ==
                     fuckingWordList.Contains(Regex.Replace(word, @"[0-9]", System.String.Empty)))
            {
                return CheckResult.SwearWord;
            }
            return CheckResult.Success;
        }

        private bool CheckFuckingList(string word)
        {
            return false == fuckingWordList.Contains(word);
        }
    }
}

/*
 * These tests check WordChecker's three results and its reading of word lists that are split by
 * either line ending. Lists are named by file name and read from under Resources.Root.
 */
using System.IO;
using Utility;
using Xunit;

public class WordCheckerTests
{
    [Fact]
    public void CheckWordGivesInvalidCharSwearWordOrSuccess()
    {
        // The second list does not exist, yet the checker is still built and uses the first.
        var checker = new WordChecker("WordList.txt", "NoSuchList.txt");

        Assert.Equal(WordChecker.CheckResult.InvalidChar, checker.CheckWord("bad-name"));
        Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("cheater"));
        Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("bad1word23"));
        // Hangul letters, an underscore and digits are all accepted characters.
        Assert.Equal(WordChecker.CheckResult.Success, checker.CheckWord("용사_7"));
    }

    [Theory]
    [InlineData("\n")]
    [InlineData("\r\n")]
    public void AListReadsTheSameWithEitherLineEnding(string ending)
    {
        // The file name includes the length of the line ending, so the two cases write to separate
        // files.
        var path = Path.Combine(UnityEngine.Resources.Root, "WordList" + ending.Length + ".txt");
        File.WriteAllText(path, "badword" + ending + "cheater");
        try
        {
            var checker = new WordChecker(Path.GetFileName(path));
            Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("badword"));
            Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("cheater"));
        }
        finally
        {
            // Deleting the file in finally keeps it from being left behind for later runs.
            File.Delete(path);
        }
    }
}

using Utility;
using Xunit;

public class WordCheckerTests
{
    [Fact]
    public void CheckWordGivesInvalidCharSwearWordOrSuccess()
    {
        var checker = new WordChecker("WordList.txt", "NoSuchList.txt");

        Assert.Equal(WordChecker.CheckResult.InvalidChar, checker.CheckWord("bad-name"));
        Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("cheater"));
        Assert.Equal(WordChecker.CheckResult.SwearWord, checker.CheckWord("bad1word23"));
        Assert.Equal(WordChecker.CheckResult.Success, checker.CheckWord("용사_7"));
    }
}

/*
 * Plays the game through Game.Do as typed commands and checks the screens it returns and the lines
 * written to the console. xUnit makes a new instance per test, so the constructor captures console
 * output and builds a fresh scene each time. Dispose destroys that scene, runs one frame to carry
 * out the destruction, clears the quit flag and fails the test if any Error line was printed. Run
 * feeds several commands in order and keeps only the last screen; GoldenQuestions presses every
 * board button and goes back to find the golden ones.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays through the scene and the commands of the start (example/Game.cs), one scene at a time.
public class GameTests : IDisposable
{
    // A 3x2 PNG.
    const string Png = "iVBORw0KGgoAAAANSUhEUgAAAAMAAAACCAIAAAASFvFNAAAAEElEQVR42mP4z8AAQQxwFgBB0gX7b/EWxwAAAABJRU5ErkJggg==";
    /// <summary>
    /// Collects everything printed: screens are returned, but warnings, popup text and errors
    /// arrive here.
    /// </summary>
    readonly StringWriter console = new StringWriter();
    readonly string start;

    public GameTests()
    {
        Console.SetOut(console);
        start = Game.Build();
    }

    public void Dispose()
    {
        // Destroy only queues the root; the frame carries it out, so the old scene's objects leave
        // the loop before the next test builds.
        UnityEngine.Object.Destroy(Game.root);
        PlayerLoop.RunFrame();
        Application.quit = false;
        Assert.DoesNotContain("Error", console.ToString());
    }

    /// <summary>
    /// ToArray runs every command before Last picks the final screen.
    /// </summary>
    static string Run(params string[] commands) => commands.Select(Game.Do).ToArray().Last();

    // Column * 5 + question of each golden question on the board.
    static int[] GoldenQuestions() => Enumerable.Range(0, 30).Where(i =>
    {
        // i / 5 is the column and i % 5 the row: i = 13 presses column 2, row 3.
        var question = Run($"press {i / 5} {i % 5}");
        Run("back");
        // A golden question shows its points as 2X and carries the golden flag.
        return question.Contains(" for 2X ") && question.Contains(", golden");
    }).ToArray();

    [Fact]
    public void StartListsTheCategoriesSixToABoard()
    {
        // Entries read index, board number, then name: the first six names sit on board 1, and the
        // seventh starts board 2.
        Assert.StartsWith("0. board 1: 1\n", start);
        Assert.Contains("5. board 1: 6\n6. board 2: 7\n7. board 2: 8\n", start);
    }

    [Fact]
    public void AddOpensTheEditorAndListsTheCategoryLast()
    {
        Assert.Equal("Edit: Science\n200 text: \n300 text: \n400 text: \n500 text: \n600 text: \n", Run("add Science"));
        Assert.Contains("7. board 2: 8\n8. board 2: Science\n", Run("save", "close"));
        // Added and closed without saving, the category reaches the second board with every button
        // locked.
        Assert.Contains("Science: (200) (400) (600) (800) (1000)\n", Run("delete 8", "add Science", "close", "board", "board"));
    }

    [Fact]
    public void AddWarnsOfAnEmptyOrRepeatedNameAndAddsNothing()
    {
        Assert.Equal(start, Run("add", "add 1"));
        // The warnings come through the popup's Debug.Log, so they reach the console while the
        // screen stays as it was.
        Assert.Contains("Input field is empty\nCategory already exists\n", console.ToString());
    }

    [Fact]
    public void EditSavesTheChangedQuestions()
    {
        Assert.Contains("1000 text: Who is the smartest one in the room?\n", Run("edit 0"));
        // "points 1" with no value leaves question 1's points empty.
        Assert.StartsWith("0. board 1: Quiz\n", Run("name Quiz", "points 0 300", "points 1", "text 0 Capital of France?", "save", "close"));
        // Golden is switched off first, so the question shows its plain points.
        Assert.Equal("Quiz for 300\nCapital of France?\n", Run("golden", "board", "press 0 0"));
        // The emptied points of question 1 show as 0.
        Assert.StartsWith("Quiz for 0\n", Run("back", "press 0 1"));
    }

    [Fact]
    public void EditSavesAnEmptyNameAsNoNameCategory()
    {
        Assert.StartsWith("0. board 1: No Name Category\n", Run("edit 0", "name", "save", "close"));
    }

    [Fact]
    public void ImageQuestionsShowTheChosenImage()
    {
        var path = Path.GetTempFileName();
        File.WriteAllBytes(path, Convert.FromBase64String(Png));
        // The file browser's prompt reads this path from standard input.
        Console.SetIn(new StringReader(path));
        // 3x2 is the size of the PNG above.
        Assert.Contains("200 image: Whose flag? [image 3x2]\n", Run("edit 0", "type 0 1", "text 0 Whose flag?", "image 0"));
        Assert.EndsWith("\nWhose flag? [image 3x2]\n", Run("save", "close", "board", "press 0 0"));
    }

    [Fact]
    public void ImageDialogAnsweredWithNothingOrAMissingPathLeavesNoImage()
    {
        Console.SetIn(new StringReader("\n/no/such/image.png\n"));
        Assert.Contains("200 image: \n", Run("edit 0", "type 0 1", "image 0", "image 0"));
        // Splitting into three pieces means the warning was printed twice, once for each answer.
        Assert.Equal(3, console.ToString().Split("Warning: File Does not exist\n").Length);
    }

    [Fact]
    public void DeleteRemovesTheEntryAndRenumbers()
    {
        var list = Run("delete 0");
        Assert.StartsWith("0. board 1: 2\n", list);
        Assert.Contains("5. board 1: 7\n6. board 2: 8\nscroll", list);
    }

    [Fact]
    public void ClearEmptiesTheListAndTheBoardIsDone()
    {
        // An empty list prints only the scroll line.
        Assert.Equal("scroll 0\n", Run("clear"));
        Assert.Equal("Done: every category was played\n", Run("board"));
    }

    [Fact]
    public void DragPutsTheEntryAfterTheOneItIsDroppedOn()
    {
        Assert.StartsWith("0. board 1: 2\n1. board 1: 1\n2. board 1: 3\n", Run("drag 0 1"));
        // An entry dropped on one of board 2 moves there and takes its board number.
        Assert.Contains("5. board 1: 7\n6. board 2: 1\n", Run("drag 1 6"));
        Assert.Contains("1. board 1: 8\n2. board 1: 3\n", Run("drag 7 0"));
        Assert.StartsWith("2: ", Run("board"));
    }

    [Fact]
    public void ScrollMovesTheListThroughTheBarWithinItsEnds()
    {
        Assert.EndsWith("scroll 0.5\n", Run("scroll -50"));
        // The list itself moves: half of the bar puts it 500 units down.
        Assert.Equal(-500, CategoryManager.instance.PrefabParent.transform.localPosition.y);
        Assert.EndsWith("scroll 1\n", Run("scroll -80"));
        Assert.EndsWith("scroll 0\n", Run("scroll 300"));
    }

    [Fact]
    public void BoardsTakeSixCategoriesThenFillWithXThenAreDone()
    {
        Assert.StartsWith("1: 200 400 600 800 1000\n2: ", Run("board"));
        var board = Run("board");
        Assert.StartsWith("7: 200 400 600 800 1000\n8: ", board);
        // The second board holds the last two categories, and the four empty columns show X with
        // every button locked.
        Assert.EndsWith("8: 200 400 600 800 1000\n" + string.Concat(Enumerable.Repeat("X: (200) (400) (600) (800) (1000)\n", 4)), board);
        Assert.Equal("Done: every category was played\n", Run("board"));
    }

    [Fact]
    public void CtrlRMakesABoard()
    {
        Assert.StartsWith("1: ", Run("ctrl+r"));
    }

    [Fact]
    public void GoldenTicketsGiveAFullBoardTwoGoldenQuestionsAndNoneWhenOff()
    {
        Run("board");
        Assert.Equal(2, GoldenQuestions().Length);
        Run("golden", "reset", "board");
        Assert.Empty(GoldenQuestions());
        Run("golden", "board");
        Assert.Empty(GoldenQuestions());
    }

    [Fact]
    public void GoldenTicketsCanFallOnTheLastColumnAndOnTheFirstAndLastQuestion()
    {
        // Forty boards give the random placement many chances to reach each edge.
        var golden = Enumerable.Range(0, 40).SelectMany(board => { Run("reset", "board"); return GoldenQuestions(); }).ToArray();
        Assert.Contains(golden, i => i / 5 == 5);
        Assert.Contains(golden, i => i % 5 == 0);
        Assert.Contains(golden, i => i % 5 == 4);
    }

    [Fact]
    public void PressOpensTheQuestionAndBackLocksItsButton()
    {
        Assert.EndsWith("\nWho is the smartest one in the room?\n", Run("board", "press 1 2"));
        Assert.StartsWith("1: 200 400 600 800 1000\n2: 200 400 (600) 800 1000\n", Run("back"));
        Assert.StartsWith("1: 200 400 600 800 1000\n2: 200 400 (600) 800 1000\n", Run("press 1 2"));
    }

    [Fact]
    public void ResetBringsThePlayedCategoriesBackInTheNextBoardsOrder()
    {
        var list = Run("board", "reset");
        // After one board, the unplayed 7 and 8 come first and the six played categories follow
        // them.
        Assert.StartsWith("0. board 1: 7\n1. board 1: 8\n2. board 1: 1\n", list);
        Assert.Contains("6. board 2: 5\n7. board 2: 6\n", list);
        Assert.StartsWith("7: ", Run("board"));
    }

    [Fact]
    public void ResetAfterTheDoneScreenLetsCtrlRPlayAgain()
    {
        Run("board", "board", "board", "reset");
        // After the done screen and a reset, ctrl+r makes a board again.
        Assert.StartsWith("1: ", Run("ctrl+r"));
    }

    [Fact]
    public void ExitQuits()
    {
        Run("exit");
        // Exit sets the stub's quit flag, which the start's read loop checks.
        Assert.True(Application.quit);
    }

    [Fact]
    public void DebugPrintsCalled()
    {
        Run("debug");
        Assert.Contains("CALLED\n", console.ToString());
    }
}

/*
 * Runs the built game with dotnet as a child process for each scenario, writes the typed lines to
 * its standard input, and splits its standard output into frames at the panel heading. Read and
 * Seed use Profile's own AES format, either to check what the program saved or to hand it a saved
 * profile before it starts. Only the availability test builds the panel and managers in this
 * process.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xunit;

/// <summary>
/// Drives the panel as a person does: typed lines into the program's own loop, in a folder of
/// the test's own. Control numbers are those the frame before each line prints.
/// </summary>
public class PanelTests
{
    /// <summary>
    /// xUnit makes a new instance for each test, so each test gets a fresh temporary folder with no
    /// profile saved by another test.
    /// </summary>
    private readonly string m_dir = Directory.CreateTempSubdirectory("gift").FullName;
    /// <summary>
    /// Standard error of the latest Run, where logged exceptions go; each Run replaces it.
    /// </summary>
    private string m_errors;

    // Runs the program and gives the frames it printed: frames[0] at the start, then one a line.
    private string[] Run(string[] args, params string[] lines)
    {
        ProcessStartInfo start = new ProcessStartInfo("dotnet") { WorkingDirectory = m_dir, RedirectStandardInput = true, RedirectStandardOutput = true, RedirectStandardError = true };
        start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "Game.dll"));
        args.ToList().ForEach(start.ArgumentList.Add);
        using (Process process = Process.Start(start))
        {
            // All lines are written at once and the input is then closed, so the program's
            // Console.ReadLine returns null after the last line and its loop ends.
            process.StandardInput.Write(string.Concat(lines.Select(line => line + "\n")));
            process.StandardInput.Close();
            // Standard error is read in the background while standard output is read to its end,
            // so neither pipe can fill up and stall the program.
            Task<string> errors = process.StandardError.ReadToEndAsync();
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();
            m_errors = errors.Result;
            // Skip(1) drops the text before the first heading; with n lines this leaves n + 1
            // frames, and frames[k] is the one drawn after line k.
            return output.Split("=== Gift ===\n").Skip(1).ToArray();
        }
    }

    private string SavedPath(string udid)
    {
        return Path.Combine(m_dir, "SaveData", udid + ".profile");
    }

    private static Profile Read(string path)
    {
        using (FileStream stream = File.OpenRead(path))
        {
            return Profile.ReadFromStream(stream, true);
        }
    }

    private void Seed(string udid, int coins)
    {
        Directory.CreateDirectory(Path.Combine(m_dir, "SaveData"));
        using (FileStream stream = File.Create(SavedPath(udid)))
        {
            new Profile(udid) { Coins = coins }.WriteToStreamAndEncrypt(stream);
        }
    }

    [Fact]
    public void StartPrefillsFromTheCommandLineAndEndsWithTheInput()
    {
        // The empty line parses as no control number, so it only adds a second printed frame.
        string[] frames = Run(new[] { "U1", "R1" }, "");
        Assert.Equal(2, frames.Length);
        Assert.Contains("[1] \"U1\"\nReport ID\n[2] \"R1\"", frames[1]);
        Assert.Contains("<Generate Gift>", frames[1]);
        Assert.Contains("waiting for UUID and report id...", Run(new string[0])[0]);
    }

    [Fact]
    public void PanelIsOfferedOnlyOffTheGameOrOnTheTitleScreenAndNeverWhileTutorialsAutoShow()
    {
        DebugMenu_Gift menu = new DebugMenu_Gift();
        Assert.True(menu.IsAvailable());
        // Awake stores the game in its static Instance, which stays set for the rest of this
        // process; the title screen starts off, so the panel is withheld.
        SkiGameManager game = new SkiGameManager();
        game.Awake();
        Assert.False(menu.IsAvailable());
        game.TitleScreenActive = true;
        Assert.True(menu.IsAvailable());
        GUITutorials tutorials = new GUITutorials { AutoShow = true };
        tutorials.Awake();
        Assert.False(menu.IsAvailable());
        tutorials.AutoShow = false;
        Assert.True(menu.IsAvailable());
    }

    [Fact]
    public void CoinButtonsAddToTheFieldAndXSetsZero()
    {
        string[] frames = Run(new[] { "U", "R" }, "4", "5", "6", "7", "3 abc", "4", "8");
        Assert.Contains("[3] \"115000\"", frames[4]);
        // Field 3 held the text abc when button 4 was pressed; the result is 5000, and nothing is
        // logged.
        Assert.Contains("[3] \"5000\"", frames[6]);
        Assert.Empty(m_errors);
        Assert.Contains("[3] \"0\"", frames[7]);
    }

    [Fact]
    public void ChallengeTiersAreCumulativeAndTheRankButtonsFillTheField()
    {
        string[] frames = Run(new[] { "U", "R" }, "9", "12", "14", "10", "18", "16", "17");
        // Tier 1.2: six global challenges and those of Slope_01 and Slope_02, the latter once.
        Assert.Contains("Challenges (10 selected)", frames[2]);
        Assert.Contains("Challenges (11 selected)", frames[3]);
        Assert.Contains("Challenges (0 selected)", frames[4]);
        Assert.Contains("[18] [x] Jump_Ten_Times", frames[5]);
        Assert.Contains("Challenges (1 selected)", frames[5]);
        Assert.Contains("[15] \"10\"", frames[6]);
        Assert.Contains("[15] \"99\"", frames[7]);
    }

    [Fact]
    public void ItemTiersAreCumulativeAndEachItemToggles()
    {
        string[] frames = Run(new[] { "U", "R" }, "10", "12", "13", "15", "11", "16");
        Assert.Contains("Items (9 selected)", frames[2]);
        Assert.Contains("Items (26 selected)", frames[3]);
        Assert.Contains("Items (42 selected)", frames[4]);
        Assert.Contains("Items (0 selected)", frames[5]);
        Assert.Contains("[16] [x] Costume_Yeti", frames[6]);
    }

    [Fact]
    public void LeaderboardsHoldFiveEntriesPerSlopeAndFollowThePlayerName()
    {
        string[] frames = Run(new[] { "U", "R" }, "11", "12 Ann", "15 Bob", "16 300", "13");
        Assert.Equal(5, frames[1].Split('\n').Count(line => line.StartsWith("leaderboard_Slope_")));
        // The player name field, and each of the 25 entries.
        Assert.Equal(26, frames[2].Split('\n').Count(line => line.EndsWith("\"Ann\"")));
        // Only the entry edited to Bob and 300 changes; the next entry still follows the player
        // name.
        Assert.Contains("[14] \"0\"\n[15] \"Bob\"\n[16] \"300\"\n[17] \"0\"\n[18] \"Ann\"", frames[4]);
        // After button 13, the edited entry shows the player name and a score of 0 again.
        Assert.Contains("[15] \"Ann\"\n[16] \"0\"", frames[5]);
    }

    [Fact]
    public void DeleteCommandsAreAddedEditedAndRemoved()
    {
        string[] frames = Run(new[] { "U", "R" }, "12", "13", "15", "14 first", "13");
        // Each command is a remove button followed by its field, which starts with placeholder
        // text, and the add button follows the last one.
        Assert.Contains("[13] <->\n[14] \"enter_UDID_to_delete\"\n[15] <->\n[16] \"enter_UDID_to_delete\"\n[17] <+>", frames[3]);
        Assert.Contains("[14] \"first\"", frames[4]);
        Assert.Contains("[13] <->\n[14] \"enter_UDID_to_delete\"\n[15] <+>", frames[5]);
    }

    [Fact]
    public void GenerateGiftWritesTheEncryptedProfileAndClearsTheForm()
    {
        // Each section is opened, edited and closed again, so the next section's toggle is back at
        // the number the first frame showed.
        string[] frames = Run(new[] { "U1", "R1" }, "15 " + m_dir, "3 100", "4",
            "9", "12", "15 3", "9",
            "10", "13", "10",
            "11", "16 4242", "11",
            "12", "13", "14 OLD", "12",
            "13");
        Assert.Contains("Gift generated successfully to: R1", frames[^1]);
        Assert.Contains("[1] \"\"\nReport ID\n[2] \"\"\nCoins\n[3] \"0\"", frames[^1]);
        Profile gift = Read(Path.Combine(m_dir, "R1"));
        Assert.Equal("U1", gift.UDID);
        // The 100 typed into the field, plus the 5000 that button 4 adds, gives 5100.
        Assert.Equal(5100, gift.Coins);
        Assert.Equal(1, gift.ints["achievement_Jump_Ten_Times"]);
        Assert.Equal(1, gift.ints["achievement_Slope_02_Jumps"]);
        Assert.False(gift.ints.ContainsKey("achievement_Slope_04_Distance"));
        Assert.Equal(1, gift.ints["item_unlocked_Scarf_Gold"]);
        Assert.Equal(0, gift.ints["item_new_Scarf_Gold"]);
        Assert.Equal(1, gift.ints["item_used_Scarf_Gold"]);
        Assert.False(gift.ints.ContainsKey("item_unlocked_Costume_Santa"));
        Profile.HighScore score = Assert.Single(gift.highScores);
        Assert.Equal(("leaderboard_Slope_01", "noname", 4242, 0), (score.board, score.name, score.score, score.rank));
        Assert.Equal(1, gift.ints["cmd_delete_OLD"]);
    }

    [Fact]
    public void RankAutoCompletesChallengesFromTheStartOfTheGlobalList()
    {
        // Rank 4 needs 1 + 2 + 3 challenges: the one chosen (third) and the first five others.
        Run(new[] { "U1", "R1" }, "15 " + m_dir, "9", "20", "15 4", "32");
        Profile gift = Read(Path.Combine(m_dir, "R1"));
        // Only ints equal to 1 are kept, and the names are sorted, so the order in which the
        // program set them does not matter.
        Assert.Equal(new[] { "Backflip_Three_Times", "Collect_500_Coins", "Escape_The_Avalanche", "Jump_Ten_Times", "Ride_A_Snowmobile", "Travel_1000m" },
            gift.ints.Where(pair => pair.Value == 1).Select(pair => pair.Key.Substring("achievement_".Length)).Order());
    }

    [Fact]
    public void ClearResetsTheFormButKeepsTheOutputDirectory()
    {
        string[] frames = Run(new[] { "U", "R" }, "15 /kept", "4", "9", "12", "15 3", "33", "1 U", "2 R");
        // Clear empties the UUID and report fields, so the waiting message returns; the ids are
        // typed again before the output field is checked.
        Assert.Contains("waiting for UUID and report id...", frames[6]);
        Assert.Contains("[3] \"0\"\n[4] <Bonus>", frames[6]);
        Assert.Contains("[9] [ ] Challenges (0 selected)", frames[6]);
        Assert.Contains("[15] \"/kept\"", frames[8]);
    }

    [Fact]
    public void UpdateProfileSavesTheSavedOrLiveProfileOrSaysNoneIsFound()
    {
        Run(new string[0], "13", "14");
        // This no-argument run finds no profile; its error is read here, before the next Run
        // replaces m_errors.
        Assert.Contains("No profile found", m_errors);
        Seed("U1", 5);
        Run(new[] { "U1", "R1" }, "16", "3 900", "17");
        Assert.Equal(900, Read(SavedPath("U1")).Coins);
        // No profile is seeded for U2, so the 700 coins saved under its UDID come from this run
        // alone.
        Run(new[] { "U2", "R2" }, "15 " + m_dir, "13", "13", "3 700", "14");
        Assert.Equal(700, Read(SavedPath("U2")).Coins);
    }

    [Fact]
    public void RemapSavesTheSourceProfileUnderTheTargetUdid()
    {
        Seed("SRC", 123);
        Run(new string[0], "13", "16 SRC", "17 DST", "15");
        Profile remapped = Read(SavedPath("DST"));
        Assert.Equal(("DST", 123), (remapped.UDID, remapped.Coins));
    }
}

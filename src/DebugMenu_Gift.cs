/*
 * Builds a debug menu page that assembles a player profile from chosen coins, completed
 * challenges, unlocked items, leaderboard scores and delete commands, then writes it encrypted to
 * a file named by a report id, or applies it to an existing profile. Draw renders the whole form
 * on each GUI pass and edits the m_ fields directly, and its 1.1 to 1.4 buttons fill selections
 * through CompleteAchievements and UnlockItems. GenerateProfile and UpdateProfile both go through
 * SaveToProfile, which wipes GameState and PlayerPrefs, resets the managers and then reapplies the
 * selections. The form state must therefore be filled before either of them runs. Clear resets the
 * form after a gift is written.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// All form state lives in instance fields, so selections and typed text persist across Draw calls
/// for as long as this menu object exists.
/// </summary>
public class DebugMenu_Gift : DebugMenu
{
    /// <summary>
    /// One editable high-score row. rank and score start at 0 and name starts at null, and a null
    /// or empty name means the row takes m_playerName when it is saved.
    /// </summary>
    private class LeaderboardEntry
    {
        public int rank;
        public string name;
        public int score;
    }

    /// <summary>
    /// Holds the rows for one slope. name holds the slope's leaderboard id, which SaveToProfile
    /// passes as the board key to GameState.AddHighScore.
    /// </summary>
    private class Leaderboard
    {
        public string name;
        public LeaderboardEntry[] entries;
    }

    public override string Name
    {
        get
        {
            return "Gift";
        }
    }

    /// <summary>
    /// The page is offered only when no game manager exists or the title screen is active, and only
    /// when there are no tutorials or they are not auto-showing.
    /// </summary>
    public override bool IsAvailable()
    {
        return (SkiGameManager.Instance == null || SkiGameManager.Instance.TitleScreenActive) && (GUITutorials.Instance == null || !GUITutorials.Instance.AutoShow);
    }

    /// <summary>
    /// Prefills the two fields that the Generate Gift button requires. Either value can still be
    /// edited in Draw afterwards.
    /// </summary>
    public void Setup(string uuid, string reportId)
    {
        m_uuid = uuid;
        m_reportId = reportId;
    }

    /// <summary>
    /// Replaces the challenge selection with every global achievement plus the achievements
    /// attached to any item named in one of the given lists.
    /// </summary>
    private void CompleteAchievements(params List<string>[] itemLists)
    {
        // The selection is rebuilt from scratch, and all global achievements are added whatever
        // lists are passed. Only the item-attached achievements depend on the lists.
        m_completedAchievements.Clear();
        foreach (Achievement achievement in AchievementManager.Instance.achievements)
        {
            m_completedAchievements.Add(achievement.name);
        }
        foreach (ItemSet itemSet in ItemManager.Instance.itemSets)
        {
            foreach (Item item in itemSet.items)
            {
                // Items with no attached achievements are skipped without searching the lists.
                if (item.achievements.Length > 0)
                {
                    foreach (List<string> itemList in itemLists)
                    {
                        if (itemList.Contains(item.name))
                        {
                            foreach (Achievement achievement2 in item.achievements)
                            {
                                m_completedAchievements.Add(achievement2.name);
                            }
                            // Stops after the first list that names the item. An item such as
                            // Slope_02, which is in both the 1.1 and 1.2 lists, therefore adds its
                            // achievements only once.
                            break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Replaces the item selection with the names of all items, across every item set, that appear
    /// in at least one of the given lists.
    /// </summary>
    private void UnlockItems(params List<string>[] itemLists)
    {
        m_unlockedItems.Clear();
        foreach (ItemSet itemSet in ItemManager.Instance.itemSets)
        {
            foreach (Item item in itemSet.items)
            {
                // Skips a name already added, so two items with the same name in different sets
                // produce a single entry.
                if (!m_unlockedItems.Contains(item.name))
                {
                    foreach (List<string> itemList in itemLists)
                    {
                        if (itemList.Contains(item.name))
                        {
                            m_unlockedItems.Add(item.name);
                            // Stops after the first matching list, so Slope_02 is added once even
                            // when the 1.1 and 1.2 lists are passed together.
                            break;
                        }
                    }
                }
            }
        }
    }

    public override void Draw()
    {
        // The update lists are filled only on the first Draw, because Clear never empties them.
        // The buttons below pass them cumulatively, so "1.3" means the 1.1, 1.2 and 1.3 lists
        // taken together.
        if (m_updateItems1_1.Count == 0)
        {
            m_updateItems1_1.Add("Costume_Yeti");
            m_updateItems1_1.Add("Costume_Hero");
            m_updateItems1_1.Add("Costume_Ninja");
            m_updateItems1_1.Add("Gizmo_CoinMagnet");
            m_updateItems1_1.Add("Gizmo_SecondChanceJetpack");
            m_updateItems1_1.Add("Powerup_CabinBoosts");
            m_updateItems1_1.Add("Powerup_Rockets");
            m_updateItems1_1.Add("Slope_01");
            m_updateItems1_1.Add("Slope_02");
        }
        if (m_updateItems1_2.Count == 0)
        {
            m_updateItems1_2.Add("Costume_Bunny");
            m_updateItems1_2.Add("Costume_Sauna");
            m_updateItems1_2.Add("Powerup_Backflippers");
            m_updateItems1_2.Add("Powerup_SuperEagle");
            m_updateItems1_2.Add("Snowmobile_BlueStreak");
            m_updateItems1_2.Add("Snowmobile_Monster");
            m_updateItems1_2.Add("Snowmobile_Fireball");
            m_updateItems1_2.Add("Snowmobile_Gold");
            m_updateItems1_2.Add("Snowmobile_Ninja");
            m_updateItems1_2.Add("Scarf_Sweden");
            m_updateItems1_2.Add("Scarf_GreenAndGold");
            m_updateItems1_2.Add("Scarf_BlueStreak");
            m_updateItems1_2.Add("Scarf_GreenMonster");
            m_updateItems1_2.Add("Scarf_Fireball");
            m_updateItems1_2.Add("Scarf_Ninja");
            m_updateItems1_2.Add("Scarf_Gold");
            m_updateItems1_2.Add("Slope_02");
            m_updateItems1_2.Add("Slope_03");
        }
        if (m_updateItems1_3.Count == 0)
        {
            m_updateItems1_3.Add("Costume_Dracula");
            m_updateItems1_3.Add("Costume_Bug");
            m_updateItems1_3.Add("Upgrade_SnowmobileWings");
            m_updateItems1_3.Add("Upgrade_WolfBooster");
            m_updateItems1_3.Add("Scarf_Dracula");
            m_updateItems1_3.Add("Snowmobile_Coffin");
            m_updateItems1_3.Add("Slope_04");
        }
        if (m_updateItems1_4.Count == 0)
        {
            m_updateItems1_4.Add("Costume_Santa");
            m_updateItems1_4.Add("Costume_Elf");
            m_updateItems1_4.Add("Costume_Gold");
            m_updateItems1_4.Add("Upgrade_DeepSleeper");
            m_updateItems1_4.Add("Scarf_Santa");
            m_updateItems1_4.Add("Scarf_Christmas");
            m_updateItems1_4.Add("Snowmobile_Sleigh");
            m_updateItems1_4.Add("Snowmobile_Christmas");
            m_updateItems1_4.Add("Slope_05");
        }
        // This outer vertical group is closed by the final EndVertical at the end of Draw. Every
        // Begin call in between must stay paired for IMGUI layout to balance.
        GUILayout.BeginVertical(new GUILayoutOption[]{ GUILayout.Width(400f) });
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.Label("UUID", new GUILayoutOption[0]);
        m_uuid = GUILayout.TextField(m_uuid, new GUILayoutOption[]{ GUILayout.Width(300f) });
        GUILayout.Label("Report ID", new GUILayoutOption[0]);
        m_reportId = GUILayout.TextField(m_reportId, new GUILayoutOption[]{ GUILayout.Width(100f) });
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        GUILayout.Label("Coins", new GUILayoutOption[0]);
        m_coins = GUILayout.TextField(m_coins, new GUILayoutOption[]{ GUILayout.Width(100f) });
        // The coin buttons add to the current text. TryParse gives 0 for a field that is empty or
        // not a valid int.
        int coins;
        int.TryParse(m_coins, out coins);
        // Each click adds to the value parsed in this pass. With 1000 in the field, Bonus gives
        // 6000, and a later Small click gives 16000.
        if (GUILayout.Button("Bonus", new GUILayoutOption[]{ GUILayout.Width(80f) }))
        {
            m_coins = (coins + 5000).ToString();
        }
        if (GUILayout.Button("Small", new GUILayoutOption[]{ GUILayout.Width(80f) }))
        {
            m_coins = (coins + 10000).ToString();
        }
        if (GUILayout.Button("Large", new GUILayoutOption[]{ GUILayout.Width(80f) }))
        {
            m_coins = (coins + 25000).ToString();
        }
        if (GUILayout.Button("Mega", new GUILayoutOption[]{ GUILayout.Width(80f) }))
        {
            m_coins = (coins + 75000).ToString();
        }
        if (GUILayout.Button("X", new GUILayoutOption[]{ GUILayout.Width(20f) }))
        {
            // Resets to "0" rather than to an empty string, so the int.Parse in SaveToProfile
            // still succeeds.
            m_coins = "0";
        }
        GUILayout.FlexibleSpace();
        GUILayout.EndHorizontal();
        GUILayout.BeginVertical("box", new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // The header shows how many names are selected, including any chosen by the version
        // buttons while the section was collapsed.
        m_showAchievements = GUILayout.Toggle(m_showAchievements, "Challenges (" + m_completedAchievements.Count + " selected)", new GUILayoutOption[0]);
        // The header row opened above is closed on both branches: at the end of the button row
        // here, or in the else branch when the section is collapsed.
        if (m_showAchievements)
        {
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("None", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                m_completedAchievements.Clear();
            }
            if (GUILayout.Button("1.1", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                CompleteAchievements(m_updateItems1_1);
            }
            if (GUILayout.Button("1.2", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                CompleteAchievements(m_updateItems1_1, m_updateItems1_2);
            }
            if (GUILayout.Button("1.3", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                CompleteAchievements(m_updateItems1_1, m_updateItems1_2, m_updateItems1_3);
            }
            if (GUILayout.Button("1.4", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                CompleteAchievements(m_updateItems1_1, m_updateItems1_2, m_updateItems1_3, m_updateItems1_4);
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            GUILayout.Label("Auto complete challenges up to rank", new GUILayoutOption[0]);
            // This is free text that is only parsed by int.Parse at save time. The 10 and Max
            // buttons just write text, and the target count is worked out from the level
            // descriptors then.
            m_rank = GUILayout.TextField(m_rank, new GUILayoutOption[]{ GUILayout.Width(100f) });
            if (GUILayout.Button("10", new GUILayoutOption[]{ GUILayout.Width(80f) }))
            {
                m_rank = "10";
            }
            if (GUILayout.Button("Max", new GUILayoutOption[]{ GUILayout.Width(80f) }))
            {
                m_rank = "99";
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            m_achievementScrollPos = GUILayout.BeginScrollView(m_achievementScrollPos, new GUILayoutOption[]{ GUILayout.Height(200f) });
            foreach (Achievement achievement in AchievementManager.Instance.achievements)
            {
                // A name is added or removed only when the toggle changes in this pass. A click
                // therefore edits the list once, and names selected by other means stay as they
                // are.
                bool wasSelected = m_completedAchievements.Contains(achievement.name);
                bool isSelected = GUILayout.Toggle(wasSelected, achievement.name, new GUILayoutOption[]{ GUILayout.Width(200f) });
                if (isSelected != wasSelected)
                {
                    if (isSelected)
                    {
                        m_completedAchievements.Add(achievement.name);
                    }
                    else
                    {
                        m_completedAchievements.Remove(achievement.name);
                    }
                }
            }
            // Item-attached achievements are listed after the global ones, with a gap before each
            // item's group. Items without achievements are not shown here.
            foreach (ItemSet itemSet in ItemManager.Instance.itemSets)
            {
                foreach (Item item in itemSet.items)
                {
                    if (item.achievements.Length > 0)
                    {
                        GUILayout.Space(10f);
                        foreach (Achievement achievement2 in item.achievements)
                        {
                            bool wasSelected = m_completedAchievements.Contains(achievement2.name);
                            bool isSelected = GUILayout.Toggle(wasSelected, achievement2.name, new GUILayoutOption[]{ GUILayout.Width(200f) });
                            if (isSelected != wasSelected)
                            {
                                if (isSelected)
                                {
                                    m_completedAchievements.Add(achievement2.name);
                                }
                                else
                                {
                                    m_completedAchievements.Remove(achievement2.name);
                                }
                            }
                        }
                    }
                }
            }
            GUILayout.EndScrollView();
            GUILayout.Space(10f);
        }
        else
        {
            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical("box", new GUILayoutOption[0]);
        GUILayout.BeginHorizontal(new GUILayoutOption[0]);
        // Works like the challenge section, but each item in every item set gets one toggle keyed
        // by its name.
        m_showItems = GUILayout.Toggle(m_showItems, "Items (" + m_unlockedItems.Count + " selected)", new GUILayoutOption[0]);
        if (m_showItems)
        {
            GUILayout.FlexibleSpace();
            if (GUILayout.Button("None", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                m_unlockedItems.Clear();
            }
            if (GUILayout.Button("1.1", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                UnlockItems(m_updateItems1_1);
            }
            if (GUILayout.Button("1.2", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                UnlockItems(m_updateItems1_1, m_updateItems1_2);
            }
            if (GUILayout.Button("1.3", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                UnlockItems(m_updateItems1_1, m_updateItems1_2, m_updateItems1_3);
            }
            if (GUILayout.Button("1.4", new GUILayoutOption[]{ GUILayout.Width(60f) }))
            {
                UnlockItems(m_updateItems1_1, m_updateItems1_2, m_updateItems1_3, m_updateItems1_4);
            }
            GUILayout.EndHorizontal();
            m_itemScrollPos = GUILayout.BeginScrollView(m_itemScrollPos, new GUILayoutOption[]{ GUILayout.Height(200f) });
            foreach (ItemSet itemSet2 in ItemManager.Instance.itemSets)
            {
                foreach (Item item2 in itemSet2.items)
                {
                    // Uses the same change-only pattern as the challenge toggles, so only an
                    // actual click adds or removes the item name.
                    bool wasSelected = m_unlockedItems.Contains(item2.name);
                    bool isSelected = GUILayout.Toggle(wasSelected, item2.name, new GUILayoutOption[]{ GUILayout.Width(200f) });
                    if (isSelected != wasSelected)
                    {
                        if (isSelected)
                        {
                            m_unlockedItems.Add(item2.name);
                        }
                        else
                        {
                            m_unlockedItems.Remove(item2.name);
                        }
                    }
                }
            }
            GUILayout.EndScrollView();
            GUILayout.Space(10f);
        }
        else
        {
            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical("box", new GUILayoutOption[0]);
        m_showLeaderboards = GUILayout.Toggle(m_showLeaderboards, "Leaderboards", new GUILayoutOption[0]);
        if (m_showLeaderboards)
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            GUILayout.Label("Player Name", new GUILayoutOption[0]);
            m_playerName = GUILayout.TextField(m_playerName, new GUILayoutOption[]{ GUILayout.Width(100f) });
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            // After a reset, the emptiness check just below rebuilds blank boards in the same
            // pass. The button therefore clears every row rather than hiding the section.
            if (GUILayout.Button("Reset Leaderboards", new GUILayoutOption[]{ GUILayout.Width(120f) }))
            {
                m_leaderboards.Clear();
            }
            if (m_leaderboards.Count == 0)
            {
                // Builds one board for each item in the "slope" item set. Each board has five
                // blank rows, and the slope's leaderboard id becomes the board name.
                foreach (Item item3 in ItemManager.Instance.GetItemSet("slope").items)
                {
                    Slope slope = item3 as Slope;
                    LeaderboardEntry[] entries = new LeaderboardEntry[]
                    {
                        new LeaderboardEntry(),
                        new LeaderboardEntry(),
                        new LeaderboardEntry(),
                        new LeaderboardEntry(),
                        new LeaderboardEntry(),
                    };
                    m_leaderboards.Add(new Leaderboard
                    {
                        name = slope.getLeaderboardId(),
                        entries = entries
                    });
                }
            }
            m_leaderboardScrollPos = GUILayout.BeginScrollView(m_leaderboardScrollPos, new GUILayoutOption[]{ GUILayout.Height(200f) });
            foreach (Leaderboard leaderboard in m_leaderboards)
            {
                GUILayout.Label(leaderboard.name, new GUILayoutOption[0]);
                foreach (LeaderboardEntry leaderboardEntry in leaderboard.entries)
                {
                    GUILayout.BeginHorizontal(new GUILayoutOption[0]);
                    // TryParse writes 0 into rank when the text is not a number, so clearing the
                    // field shows 0 again on the next pass.
                    string rankText = GUILayout.TextField(leaderboardEntry.rank.ToString(), new GUILayoutOption[]{ GUILayout.Width(20f) });
                    int.TryParse(rankText, out leaderboardEntry.rank);
                    // An unnamed row shows the current player name. If the typed text equals that
                    // name, the row's name goes back to null, so the row keeps following later
                    // changes to Player Name.
                    string nameText = GUILayout.TextField(string.IsNullOrEmpty(leaderboardEntry.name) ? m_playerName : leaderboardEntry.name, new GUILayoutOption[0]);
                    if (nameText != m_playerName)
                    {
                        leaderboardEntry.name = nameText;
                    }
                    else
                    {
                        leaderboardEntry.name = null;
                    }
                    string scoreText = GUILayout.TextField(leaderboardEntry.score.ToString(), new GUILayoutOption[]{ GUILayout.Width(100f) });
                    // Invalid text also becomes 0 here, and rows with a score of 0 or less are
                    // skipped when the profile is saved.
                    int.TryParse(scoreText, out leaderboardEntry.score);
                    GUILayout.EndHorizontal();
                }
            }
            GUILayout.EndScrollView();
            GUILayout.Space(10f);
        }
        GUILayout.EndVertical();

        GUILayout.BeginVertical("box", new GUILayoutOption[0]);
        m_showCommands = GUILayout.Toggle(m_showCommands, "Commands", new GUILayoutOption[0]);
        if (m_showCommands)
        {
            GUILayout.Label("Delete", new GUILayoutOption[0]);
            // j advances only when a row is kept. After RemoveAt, the next entry slides into index
            // j and is drawn in the same loop.
            for (int j = 0; j < m_deleteCommands.Count; )
            {
                GUILayout.BeginHorizontal(new GUILayoutOption[0]);
                if (GUILayout.Button("-", new GUILayoutOption[]{ GUILayout.Width(20f) }))
                {
                    m_deleteCommands.RemoveAt(j);
                }
                else
                {
                    m_deleteCommands[j] = GUILayout.TextField(m_deleteCommands[j], new GUILayoutOption[]{ GUILayout.Width(300f) });
                    j++;
                }
                GUILayout.EndHorizontal();
            }
            if (GUILayout.Button("+", new GUILayoutOption[]{ GUILayout.Width(20f) }))
            {
                // A new row starts with placeholder text. Each row's text becomes part of a
                // "cmd_delete_" key in SaveToProfile.
                m_deleteCommands.Add("enter_UDID_to_delete");
            }
            GUILayout.Space(10f);
        }
        GUILayout.EndVertical();

        // Generating needs both a UUID and a report id. After a successful gift, Clear empties
        // both, so the success label below shows instead.
        if (!string.IsNullOrEmpty(m_reportId) && !string.IsNullOrEmpty(m_uuid))
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            // The tint is set only around the Generate button and restored to white straight
            // after, so the colour does not spread to later controls.
            GUI.color = Color.green;
            if (GUILayout.Button("Generate Gift", new GUILayoutOption[]{ GUILayout.Height(40f), GUILayout.Width(200f) }))
            {
                GenerateProfile();
            }
            GUI.color = Color.white;
            if (GUILayout.Button("Clear", new GUILayoutOption[]{ GUILayout.Height(40f), GUILayout.Width(200f) }))
            {
                Clear();
            }
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            GUILayout.Label("Output Directory", new GUILayoutOption[0]);
            m_outputDir = GUILayout.TextField(m_outputDir, new GUILayoutOption[]{ GUILayout.Width(200f) });
            GUILayout.EndHorizontal();
        }
        else if (!string.IsNullOrEmpty(m_lastReportIdGifted))
        {
            GUI.color = Color.green;
            GUILayout.Label("Gift generated successfully to: " + m_lastReportIdGifted, new GUILayoutOption[0]);
            GUI.color = Color.white;
        }
        else
        {
            GUILayout.Label("waiting for UUID and report id...", new GUILayoutOption[0]);
        }
        GUILayout.Space(20f);
        m_showExtras = GUILayout.Toggle(m_showExtras, "Extras", new GUILayoutOption[0]);
        if (m_showExtras)
        {
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            // Applies the current form to a saved profile instead of writing a gift file. See
            // UpdateProfile for how the target profile is chosen.
            if (GUILayout.Button("Update Profile", new GUILayoutOption[]{ GUILayout.Height(40f), GUILayout.Width(200f) }))
            {
                UpdateProfile();
            }
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            if (GUILayout.Button("Remap", new GUILayoutOption[]{ GUILayout.Height(40f), GUILayout.Width(200f) }))
            {
                RemapProfile();
            }
            GUILayout.BeginVertical(new GUILayoutOption[0]);
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            GUILayout.Label("Src:", new GUILayoutOption[]{ GUILayout.Width(30f) });
            // The source and target ids are plain text areas that RemapProfile reads as they are.
            // Clear does not reset them.
            m_remapSourceUUID = GUILayout.TextArea(m_remapSourceUUID, new GUILayoutOption[]{ GUILayout.Width(300f) });
            GUILayout.EndHorizontal();
            GUILayout.BeginHorizontal(new GUILayoutOption[0]);
            GUILayout.Label("Dst:", new GUILayoutOption[]{ GUILayout.Width(30f) });
            m_remapTargetUUID = GUILayout.TextArea(m_remapTargetUUID, new GUILayoutOption[]{ GUILayout.Width(300f) });
            GUILayout.EndHorizontal();
            GUILayout.EndVertical();
            GUILayout.FlexibleSpace();
            GUILayout.EndHorizontal();
        }
        GUILayout.EndVertical();
    }

    /// <summary>
    /// Applies every form selection to profile after resetting local game state. GenerateProfile
    /// and UpdateProfile call this before writing or saving the profile.
    /// </summary>
    private void SaveToProfile(Profile profile)
    {
        // int.Parse throws on a coin or rank field that is empty or not numeric. Both are parsed
        // before anything is reset, so nothing is wiped or replaced if one does.
        int coins = int.Parse(m_coins);
        int rank = int.Parse(m_rank);
        // Everything stored in GameState and PlayerPrefs is deleted, and the item, achievement and
        // level managers are reset and reloaded. Selections are then applied to a fresh state
        // rather than merged with what was there.
        GameState.DeleteAll();
        PlayerPrefs.DeleteAll();
        ItemManager.Instance.DebugReset();
        AchievementManager.Instance.ClearActiveAchievements();
        AchievementManager.Instance.DebugRefresh();
        LevelManager.Instance.Load();
        // The profile is installed as the persistent profile before the remaining steps. Only
        // Coins is set on profile directly; achievements, items, scores and commands go through
        // the managers and GameState.
        GameState.PersistentProfile = profile;
        profile.Coins = coins;
        // achievementsToComplete is how many achievements must end up done to reach the chosen rank:
        // the sum of pointsToComplete over the first rank-1 level descriptors. For example, rank 4
        // with descriptor points 3, 4 and 5 gives 12. A rank of 0 or 1 leaves it at 0.
        int achievementsToComplete = 0;
        if (rank > 1)
        {
            int rankReached = 1;
            foreach (LevelManager.LevelDescriptor levelDescriptor in LevelManager.Instance.levelDescriptors)
            {
                achievementsToComplete += levelDescriptor.pointsToComplete;
                rankReached++;
                // rankReached starts at 1, so the loop stops after rank-1 descriptors. If the
                // descriptor list is shorter, all of them are summed.
                if (rankReached >= rank)
                {
                    break;
                }
            }
        }
        // Each selected global achievement counts against the rank target. For example, with a
        // target of 12 and 3 selected here, 9 remain.
        foreach (Achievement achievement in AchievementManager.Instance.achievements)
        {
            if (m_completedAchievements.Contains(achievement.name))
            {
                // Both the IsDone flag and Complete() are applied to each achievement. The fill
                // loop below skips an achievement only by checking IsDone.
                achievement.IsDone = true;
                achievement.Complete();
                achievementsToComplete--;
            }
        }
        // Selected item-attached achievements also count against the target, even though the fill
        // loop below draws only from the global array.
        foreach (ItemSet itemSet in ItemManager.Instance.itemSets)
        {
            foreach (Item item in itemSet.items)
            {
                foreach (Achievement achievement2 in item.achievements)
                {
                    if (m_completedAchievements.Contains(achievement2.name))
                    {
                        achievement2.IsDone = true;
                        achievement2.Complete();
                        achievementsToComplete--;
                    }
                }
            }
        }
        // The remaining count is filled from the start of the global achievements array, skipping
        // those already done. With a target of 12 and 5 selected, the first 7 not yet done are
        // also completed. The length check caps this when the target exceeds the array. A
        // negative count completes nothing.
        for (int k = 0; achievementsToComplete > 0 && k < AchievementManager.Instance.achievements.Length; k++)
        {
            if (!AchievementManager.Instance.achievements[k].IsDone)
            {
                AchievementManager.Instance.achievements[k].IsDone = true;
                AchievementManager.Instance.achievements[k].Complete();
                achievementsToComplete--;
            }
        }
        // A selected item is marked unlocked, not new and already used. Items not selected keep
        // the state left by DebugReset.
        foreach (ItemSet itemSet2 in ItemManager.Instance.itemSets)
        {
            foreach (Item item2 in itemSet2.items)
            {
                if (m_unlockedItems.Contains(item2.name))
                {
                    item2.Unlocked = true;
                    item2.IsNew = false;
                    item2.HasBeenUsed = true;
                }
            }
        }
        // Each row with a positive score is added to its slope's board, using the row's name or
        // else the player name, together with its rank.
        foreach (Leaderboard leaderboard in m_leaderboards)
        {
            foreach (LeaderboardEntry leaderboardEntry in leaderboard.entries)
            {
                if (leaderboardEntry.score > 0)
                {
                    GameState.AddHighScore(leaderboard.name, string.IsNullOrEmpty(leaderboardEntry.name) ? m_playerName : leaderboardEntry.name, leaderboardEntry.score, leaderboardEntry.rank);
                }
            }
        }
        // Each delete row is stored as a GameState int of 1 under "cmd_delete_" plus its text. For
        // example, the text abc becomes the key cmd_delete_abc.
        foreach (string name in m_deleteCommands)
        {
            GameState.SetInt("cmd_delete_" + name, 1);
        }
    }

    /// <summary>
    /// Builds a new profile for m_uuid, applies the form, encrypts the profile into memory and
    /// writes the bytes to a file in the output directory.
    /// </summary>
    private void GenerateProfile()
    {
        Profile profile = new Profile(m_uuid);
        SaveToProfile(profile);
        using (MemoryStream memoryStream = new MemoryStream())
        {
            profile.WriteToStreamAndEncrypt(memoryStream);
            // The file is named by the report id alone. File.WriteAllBytes replaces any existing
            // file at that path.
            string path = Path.Combine(m_outputDir, m_reportId);
            File.WriteAllBytes(path, memoryStream.ToArray());
            // This is recorded only after the write returns. If the write throws, Clear is not
            // reached and the form keeps its values for another try.
            m_lastReportIdGifted = m_reportId;
        }
        Clear();
    }

    /// <summary>
    /// Applies the form to a stored profile. It loads the one saved under m_uuid when that field is
    /// filled, and otherwise uses the profile currently installed in GameState.
    /// </summary>
    private void UpdateProfile()
    {
        Profile profile = null;
        if (!string.IsNullOrEmpty(m_uuid))
        {
            profile = Profile.Load(m_uuid, true);
        }
        else
        {
            profile = GameState.PersistentProfile;
        }
        if (profile == null)
        {
            Debug.LogError("No profile found");
            return;
        }
        // SaveToProfile runs first and resets GameState, and only then is the profile written back
        // with Save.
        SaveToProfile(profile);
        profile.Save();
    }

    /// <summary>
    /// Loads the profile saved under the source id, sets its UDID to the target text and saves it
    /// again. "No profile found" is logged when there is none.
    /// </summary>
    private void RemapProfile()
    {
        Profile profile = Profile.Load(m_remapSourceUUID, true);
        if (profile == null)
        {
            Debug.LogError("No profile found");
            return;
        }
        profile.UDID = m_remapTargetUUID;
        profile.Save();
    }

    /// <summary>
    /// Resets every form field to its starting value. The output directory, the last gifted id, the
    /// remap ids, the Extras toggle and the update lists are left unchanged.
    /// </summary>
    private void Clear()
    {
        m_uuid = string.Empty;
        m_reportId = string.Empty;
        m_rank = "0";
        m_coins = "0";
        m_showAchievements = false;
        m_completedAchievements.Clear();
        m_showItems = false;
        m_unlockedItems.Clear();
        m_showLeaderboards = false;
        m_playerName = "noname";
        m_leaderboards.Clear();
        m_showCommands = false;
        m_deleteCommands.Clear();
    }

    /// <summary>
    /// These flags record which collapsible sections are open. Clear closes all of them except
    /// Extras.
    /// </summary>
    private bool m_showAchievements;
    private bool m_showItems;
    private bool m_showLeaderboards;
    private bool m_showCommands;
    /// <summary>
    /// Scroll offsets for the three scroll views. They are passed to and returned from
    /// BeginScrollView on every pass.
    /// </summary>
    private Vector3 m_achievementScrollPos;
    private Vector3 m_itemScrollPos;
    private Vector3 m_leaderboardScrollPos;
    private string m_uuid = string.Empty;
    private string m_reportId = string.Empty;
    /// <summary>
    /// Rank and coins are kept as text so the fields can be edited freely. They become numbers only
    /// through TryParse in Draw and int.Parse in SaveToProfile.
    /// </summary>
    private string m_rank = "0";
    private string m_coins = "0";
    /// <summary>
    /// Holds the names of both global and item-attached achievements, which Draw and SaveToProfile
    /// look up by name.
    /// </summary>
    private List<string> m_completedAchievements = new List<string>();
    private List<string> m_unlockedItems = new List<string>();
    /// <summary>
    /// The fallback name for any leaderboard row that has no name of its own.
    /// </summary>
    private string m_playerName = "noname";
    private List<Leaderboard> m_leaderboards = new List<Leaderboard>();
    private List<string> m_deleteCommands = new List<string>();
    /// <summary>
    /// The directory the gift file is written into. It can be edited in the form and is not reset
    /// by Clear.
    /// </summary>
    private string m_outputDir = "/Users/someuser/Dropbox/Public/ski_safari_gift/";
    /// <summary>
    /// The report id of the last file written, which drives the success label in Draw.
    /// </summary>
    private string m_lastReportIdGifted = string.Empty;
    private bool m_showExtras;
    private string m_remapSourceUUID = string.Empty;
    private string m_remapTargetUUID = string.Empty;
    /// <summary>
    /// The per-update item name lists, filled on the first Draw and passed cumulatively by the 1.1
    /// to 1.4 buttons.
    /// </summary>
    private List<string> m_updateItems1_1 = new List<string>();
    private List<string> m_updateItems1_2 = new List<string>();
    private List<string> m_updateItems1_3 = new List<string>();
    private List<string> m_updateItems1_4 = new List<string>();
}

/*
 * Holds the identifier strings for achievements and leaderboards as named constants in one static
 * class, so that code can refer to each one by name instead of repeating the string.
 */
using UnityEngine;
using UnityEngine.SocialPlatforms;

// ReSharper disable InconsistentNaming
public static class GameService
{
    public const string achievement_fighter_of_the_country = "YOUR_ACHIEVEMENT_ID_FIGHTER_OF_THE_COUNTRY";
    public const string achievement_fighter_of_the_district = "YOUR_ACHIEVEMENT_ID_FIGHTER_OF_THE_DISTRICT";
    /// <summary>
    /// Leaderboard and achievement IDs are mixed in this list, so tell them apart by the name
    /// prefix, not by their position.
    /// </summary>
    public const string leaderboard_fight_wins = "YOUR_LEADERBOARD_ID_FIGHT_WINS";
    public const string achievement_fighter_of_the_city = "YOUR_ACHIEVEMENT_ID_FIGHTER_OF_THE_CITY";
    public const string leaderboard_story_mode_wins = "YOUR_LEADERBOARD_ID_STORY_MODE_WINS";
    public const string achievement_hooligan = "YOUR_ACHIEVEMENT_ID_HOOLIGAN";
    public const string achievement_street_fighter = "YOUR_ACHIEVEMENT_ID_STREET_FIGHTER";
    public const string achievement_rookie_fighter = "YOUR_ACHIEVEMENT_ID_ROOKIE_FIGHTER";
}

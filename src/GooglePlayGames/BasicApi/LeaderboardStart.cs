/*
 * Whether a leaderboard page starts at the top scores or at the player.
 */
namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardStart
    {
        TopScores = 1,
        PlayerCentered = 2
    }
}

/*
 * Public or social leaderboard scope; the values start at 1, not 0.
 */
namespace GooglePlayGames.BasicApi
{

    public enum LeaderboardCollection
    {
        Public = 1,
        Social = 2
    }
}

/*
 * Event visibility values starting at 1, so a default of 0 names no member.
 */
namespace GooglePlayGames.BasicApi.Events
{

    public enum EventVisibility
    {
        Hidden = 1,
        Revealed = 2
    }
}

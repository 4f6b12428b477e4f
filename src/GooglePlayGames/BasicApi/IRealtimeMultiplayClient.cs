/*
 * Delegate for a received invitation, with a flag asking for automatic acceptance.
 */
namespace GooglePlayGames.BasicApi
{
    using GooglePlayGames.BasicApi.Multiplayer;

    public delegate void InvitationReceivedDelegate(Invitation invitation, bool shouldAutoAccept);
}

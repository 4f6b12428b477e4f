/*
 * Creates a platform configuration and a token client, with an optional reset.
 */
namespace GooglePlayGames
{
    using GooglePlayGames.Native.PInvoke;

    internal interface IClientImpl
    {
        PlatformConfiguration CreatePlatformConfiguration();

        TokenClient CreateTokenClient(bool reset);
    }
}

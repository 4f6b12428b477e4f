/*
 * Email and access token are returned directly; the ID token arrives through a callback.
 */
namespace GooglePlayGames
{
    using System;

    internal interface TokenClient
    {
        string GetEmail();

        string GetAccessToken();

        void GetIdToken(string serverClientId, Action<string> idTokenCallback);

        void SetRationale(string rationale);
    }
}
